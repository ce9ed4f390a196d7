using UnityEngine;

/// <summary>
/// 域属性
/// </summary>
public class FieldModel {

    /// <summary>
    /// id
    /// </summary>
	public string id { get; set; }

    /// <summary>
    /// 名称
    /// </summary>
	public string name { get; set; }

    /// <summary>
    /// 图片地址
    /// </summary>
	public string icon { get; set; }

    /// <summary>
    /// 图片地址2
    /// </summary>
    public string icon2 { get; set; }

    /// <summary>
    /// 描述
    /// </summary>
    public string description { get; set; }

    /// <summary>
    /// 类型
    /// </summary>
    public string type { get; set; }

    /// <summary>
    /// url
    /// </summary>
    public string url { get; set; }
	
}
