/*
 * Holds a fixed array of four GameObject slots, all null at creation.
 */
using UnityEngine;

class SectionData
{
    public GameObject[] gameObjects = new GameObject[4];
}
