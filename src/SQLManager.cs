/*
 * SQLManager keeps one open SQLite connection per save path and creates the five tables when it is
 * first made. Every other method runs one statement whose values are bound as positional
 * parameters. Each row is keyed by a name together with level and, for most tables, scene, so the
 * same key in two levels is stored twice. Writes use INSERT OR REPLACE on the primary key, so a
 * second write to the same key replaces the first.
 */
using System.Collections.Generic;
using System.IO;
using Microsoft.Data.Sqlite;
using UnityEngine;

/// <summary>
/// The save store: a SQLite file under persistentDataPath. Every value goes in as a parameter.
/// </summary>
public class SQLManager
{
    private static SQLManager instance = null;
    private string path;
    private SqliteConnection connection;

    public static SQLManager GetInstance()
    {
        string file = Path.Combine(Application.persistentDataPath, "save.db");
        // A new manager with its own connection is made whenever persistentDataPath points to a
        // different file than the cached one.
        if (instance == null || instance.path != file)
        {
            instance = new SQLManager(file);
        }
        return instance;
    }

    private SQLManager(string file)
    {
        path = file;
        connection = new SqliteConnection("Data Source=" + file + ";Pooling=False");
        connection.Open();
        // Each primary key is what makes INSERT OR REPLACE act as an update for an existing name,
        // level and scene.
        Execute("CREATE TABLE IF NOT EXISTS opState (key TEXT, level INTEGER, scene INTEGER, open INTEGER, PRIMARY KEY (key, level, scene))");
        Execute("CREATE TABLE IF NOT EXISTS getItem (name TEXT, level INTEGER, got INTEGER, PRIMARY KEY (name, level))");
        Execute("CREATE TABLE IF NOT EXISTS putItem (name TEXT, level INTEGER, scene INTEGER, put INTEGER, PRIMARY KEY (name, level, scene))");
        Execute("CREATE TABLE IF NOT EXISTS otherInfo (key TEXT, level INTEGER, scene INTEGER, value TEXT, PRIMARY KEY (key, level, scene))");
        Execute("CREATE TABLE IF NOT EXISTS overGuiZi (level INTEGER, scene INTEGER, id INTEGER, count INTEGER, PRIMARY KEY (level, scene, id))");
    }

    private SqliteCommand Command(string sql, params object[] values)
    {
        SqliteCommand cmd = connection.CreateCommand();
        cmd.CommandText = sql;
        for (int i = 0; i < values.Length; i++)
        {
            // Values are bound in order as $p0, $p1 and so on, and each statement names them by
            // position; one value can be used twice, as $p0 is in GetHeldItems.
            cmd.Parameters.AddWithValue("$p" + i, values[i]);
        }
        return cmd;
    }

    private void Execute(string sql, params object[] values)
    {
        using (SqliteCommand cmd = Command(sql, values))
        {
            cmd.ExecuteNonQuery();
        }
    }

    private object Scalar(string sql, params object[] values)
    {
        using (SqliteCommand cmd = Command(sql, values))
        {
            return cmd.ExecuteScalar();
        }
    }

    public void ChangeOPState(string key, int level, int scene, bool open)
    {
        Execute("INSERT OR REPLACE INTO opState (key, level, scene, open) VALUES ($p0, $p1, $p2, $p3)", key, level, scene, open ? 1 : 0);
    }

    public bool GetOPState(string key, int level, int scene, bool defaultValue)
    {
        object v = Scalar("SELECT open FROM opState WHERE key = $p0 AND level = $p1 AND scene = $p2", key, level, scene);
        // ExecuteScalar gives null when no row matches, and then the default is returned. SQLite
        // INTEGER values come back as long, so the value is cast to long before it is compared.
        return v == null ? defaultValue : (long)v == 1;
    }

    public void ChangeGetItemState(string name, int level, bool got)
    {
        Execute("INSERT OR REPLACE INTO getItem (name, level, got) VALUES ($p0, $p1, $p2)", name, level, got ? 1 : 0);
    }

    /// <summary>
    /// The items got in a level and not yet put anywhere, in the order they were got.
    /// </summary>
    public string[] GetHeldItems(int level)
    {
        // An item counts as held when it is got in the level and not put in any scene of that
        // level. rowid order follows the last write, because REPLACE deletes the old row and
        // inserts a new one: getting A, then B, then A again gives B, A.
        using (SqliteCommand cmd = Command("SELECT name FROM getItem WHERE level = $p0 AND got = 1 AND name NOT IN (SELECT name FROM putItem WHERE level = $p0 AND put = 1) ORDER BY rowid", level))
        using (SqliteDataReader reader = cmd.ExecuteReader())
        {
            List<string> names = new List<string>();
            while (reader.Read())
            {
                names.Add(reader.GetString(0));
            }
            return names.ToArray();
        }
    }

    public void ChangePutItemState(string name, int level, int scene, bool put)
    {
        Execute("INSERT OR REPLACE INTO putItem (name, level, scene, put) VALUES ($p0, $p1, $p2, $p3)", name, level, scene, put ? 1 : 0);
    }

    public string GetOtherInfo(string key, string defaultValue, int level, int scene)
    {
        object v = Scalar("SELECT value FROM otherInfo WHERE key = $p0 AND level = $p1 AND scene = $p2", key, level, scene);
        return v == null ? defaultValue : (string)v;
    }

    public void SetOtherInfo(string key, string value, int level, int scene)
    {
        Execute("INSERT OR REPLACE INTO otherInfo (key, level, scene, value) VALUES ($p0, $p1, $p2, $p3)", key, level, scene, value);
    }

    /// <summary>
    /// How many times the close-up panel with this id was finished.
    /// </summary>
    public int GetOverGuiZi(int level, int scene, int id)
    {
        object v = Scalar("SELECT count FROM overGuiZi WHERE level = $p0 AND scene = $p1 AND id = $p2", level, scene, id);
        // A missing row means the panel has not been finished, so the count is 0.
        return v == null ? 0 : (int)(long)v;
    }

    public void AddOverGuiZi(int level, int scene, int id)
    {
        // The first call inserts a count of 1, and each later call adds one to it: 1, 2, 3.
        Execute("INSERT INTO overGuiZi (level, scene, id, count) VALUES ($p0, $p1, $p2, 1) ON CONFLICT (level, scene, id) DO UPDATE SET count = count + 1", level, scene, id);
    }
}
