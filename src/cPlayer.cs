/*
 * Holds a player's cell, speed and object, with no behaviour.
 */
using UnityEngine;

public class cPlayer {
    private Vector3 vPos;
    public cCell currentCell;
    public float fSpeed;
    public GameObject cartObject;

}
