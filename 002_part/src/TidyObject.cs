using UnityEngine;

/// <summary>
/// 该类用来管理废弃无用的对象。比如对象从屏幕中消失，则采用该类删除
/// </summary>
public class TidyObject:MonoBehaviour {
    /// <summary>
    /// 对象生存时间
    /// </summary>
	public float removeTime=30;
	
	/// <summary>
	/// Destroys the whole GameObject removeTime seconds after Start, 30 by default.
	/// </summary>
	void Start(){
        Destroy(gameObject, removeTime);
	}
}
