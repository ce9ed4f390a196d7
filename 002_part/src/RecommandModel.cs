/*
 * Holds the entries RecommandHandler fills and hands out one at random, or null while the list is
 * empty.
 */
using UnityEngine;
using System.Collections.Generic;

public class RecommandModel : MonoBehaviour {

    /// <summary>
    /// 集合
    /// </summary>
    public static List<FieldModel> fieldList = new List<FieldModel>();

    /// <summary>
    /// 获取
    /// </summary>
    public static FieldModel GetField() {
        if (fieldList.Count > 0) {
            // Range with ints excludes the maximum, so three entries give index 0, 1 or 2.
            int index = UnityEngine.Random.Range(0, fieldList.Count);
            return fieldList[index];
        }
        return null;
    }

}
