using System;
using System.Linq;
using UnityEngine;
using Xunit;
using Xunit.Abstractions;
public class ScenesProbe {
  ITestOutputHelper o; public ScenesProbe(ITestOutputHelper o){this.o=o;}
  [Fact] public void Probe() {
    Snippets.g.tracker = null;
    World.start("game");
    World.run(3);
    o.WriteLine(string.Join("\n", Host.errors.Select(e=>e.ToString())));
    o.WriteLine(Host.activeScene + " " + string.Join(",", Host.live().Select(g=>g.name)));
  }
}
