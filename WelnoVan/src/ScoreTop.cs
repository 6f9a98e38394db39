/*
 * Holds one top score: the points, the player name and the local creation date as yyyy-MM-dd.
 */
using UnityEngine;

public class ScoreTop  
{
    public int score;
    public string name;
    public string date = System.DateTime.Now.ToString("yyyy-MM-dd");
}
