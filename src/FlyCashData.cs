/*
 * Holds an amount of cash and the players it moves from and to. The constructor sets all three
 * values.
 */
using UnityEngine;
using protocol;

public class FlyCashData {
    public int cash;
    public PlayerEnum fromPlayerIndex=PlayerEnum.None;
    public PlayerEnum toPlayerIndex=PlayerEnum.None;
    public FlyCashData(int cash,PlayerEnum from,PlayerEnum to) {
        this.cash = cash;
        this.fromPlayerIndex = from;
        this.toPlayerIndex = to;
    }
}
