/*
 * Plain pair of a sprite name and a numeric map id.
 */
using UnityEngine;

public class UIMapItemModel {

    public string spriteName;
    public int id;

}
