/*
 * Save record that LocalDatabase writes as JSON. Race times are in seconds.
 */
using System;
using System.Collections.Generic;

[Serializable]
public class PlayerData
{
    public string username;
    public int numberOfRaces;
    public List<float> raceTimes;
}
