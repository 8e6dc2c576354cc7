/*
 * Reads the table once, on the first getInfo call, and keeps it by integer id; later calls read
 * only this cache.
 */
using System.Collections.Generic;
using LitJson;
using UnityEngine;

/// <summary>
/// The game's texts by id, from the table Resources/otherInfo.json.
/// </summary>
public class otherInfo
{
    private static Dictionary<int, string> infos = null;

    public static string getInfo(int id)
    {
        if (infos == null)
        {
            infos = new Dictionary<int, string>();
            JsonData table = JsonMapper.ToObject((Resources.Load("otherInfo") as TextAsset).text);
            foreach (string key in table.Keys)
            {
                infos[int.Parse(key)] = (string)table[key];
            }
        }
        // An id missing from the table gives an empty string.
        return infos.TryGetValue(id, out string info) ? info : "";
    }
}
