using Xunit;
using UnityEngine;

public class Smoke
{
	[Fact]
	public void startUpReachesTheAdScene()
	{
		World.start();
		World.run(0.1f);
		Assert.Equal("KTools/DorrarenIntAds/AdScene/DorrarenAdScene", Host.activeScene);
		Assert.Empty(Host.errors);
	}
}
