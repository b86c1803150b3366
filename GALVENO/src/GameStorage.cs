/*
 * Writes g.progress to the local file progress.kml under the key "prg" and reads it back from
 * there; if loading yields null, a fresh GameProgress takes its place.
 */
using Snippets;
using System.IO;
using UnityEngine;

public class GameStorage : MonoBehaviour
{

    public static void saveProgress()
    {
        KMLWriter kmlw = new KMLWriter();
        kmlw.writeSerializedProperty("prg", g.progress);
        FileIO.writeLocalFile("progress.kml", kmlw.getMemoryStream());
    }
    public static void loadProgress()
    {
        MemoryStream ms = FileIO.readLocalFile("progress.kml");
        KMLTree tree = KMLTree.createKMLTree(ms);
        g.progress = tree.getSerializedProperty<GameProgress>("prg");
        if (g.progress == null)
        {
            g.progress = new GameProgress();
        }
    }
}
