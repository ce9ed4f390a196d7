using UnityEngine;

/// <summary>
/// Plain holder pairing a player name with an integer score.
/// </summary>
public class UserData {

    /// <summary>
    /// 名称
    /// </summary>
    public string name;

    /// <summary>
     /// 分数
     /// </summary>
    public int score;
	
}
