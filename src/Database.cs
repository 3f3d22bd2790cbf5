/*
 * Supplies the game's words from SQLite files bundled with the app. getDatabasePath makes sure a
 * copy of a file is in the persistent data folder and returns a connection string for it.
 * GetMoreWords pulls up to 50 random words, sized by the current stage, from the smaller file, and
 * IsWordInDB looks a word up in the larger one. Awake must find the StageManager first, because
 * GetQuery reads the stage from it. Fetched words pile up in lists that are never cleared, and
 * each query opens and closes its own connection.
 */
using System.Collections.Generic;
using UnityEngine;
using System.IO;
using Mono.Data.Sqlite;

public class Database : MonoBehaviour
{
    // names of databases that are found in the StreamingAssets folder
    const string databaseName = "ipa_words_clean.s3db";
    const string largeDatabaseName = "words_big.s3db";
    StageManager stageManager;
    List<string> _words = new List<string>(50);
    /// <summary>
    /// Grows by up to 50 entries on each GetMoreWords call. GetGeneratedWords hands out this same
    /// list, so a caller holding it sees the new words appear.
    /// </summary>
    List<DBWord> words = new List<DBWord>(50);

    void Awake()
    {
        try
        {
            // If there is no object named Levels, GameObject.Find returns null and the chained
            // GetComponent throws the NullReferenceException caught below. If the object exists
            // but lacks the component, stageManager is left null instead.
            stageManager = GameObject.Find("Levels").GetComponent<StageManager>();
            Debug.Log(stageManager);
            if (stageManager == null)
            {
                Debug.Log("stage manager script not found");
            }
        }
        catch (System.NullReferenceException)
        {
            Debug.Log("Levels game object not found");
        }
    }

    string GetQuery()
    {
        // Integer division raises the limit by one every three stages. Stage 0 gives 7, so only 5-
        // and 6-letter words pass the filter below; stage 6 gives 9, which allows lengths 5 to 8.
        int maxWordLength = (stageManager.GetStage() / 3) + 7;
        Debug.Log("max word length: " + maxWordLength);
        string query = "SELECT * FROM words WHERE LENGTH(word) < " + maxWordLength + " AND LENGTH(word) > 4 ORDER BY RANDOM() LIMIT 50";
        return query;
    }

    public List<DBWord> GetGeneratedWords()
    {
        GetMoreWords();
        return words;
    }

    public void GetMoreWords()
    {
        // Open a connection to the database.
        string dbPath = getDatabasePath(databaseName);
        System.Data.IDbConnection dbConnection = new SqliteConnection(dbPath);
        dbConnection.Open();

        // Create a command and give it the query.
        System.Data.IDbCommand dbCommand = dbConnection.CreateCommand();
        string query = GetQuery();
        dbCommand.CommandText = query;

        // Read through the returned data.
        System.Data.IDataReader reader = dbCommand.ExecuteReader();
        while (reader.Read())
        {
            // Relies on the column order of the words table: the word comes first and its phonetic
            // form second.
            string word = reader.GetString(0);
            string phoneticWord = reader.GetString(1);
            _words.Add(word);
            words.Add(new DBWord(word, phoneticWord));
        }

        // Close the connection.
        reader.Close();
        reader = null;
        dbCommand.Dispose();
        dbCommand = null;
        dbConnection.Close();
        dbConnection = null;
    }

    public bool IsWordInDB(string word)
    {
        bool val;
        string dbPath = getDatabasePath(largeDatabaseName);
        System.Data.IDbConnection dbConnection = new SqliteConnection(dbPath);
        dbConnection.Open();

        System.Data.IDbCommand dbCommand = dbConnection.CreateCommand();
        string query = "SELECT * FROM words WHERE word=@word";
        dbCommand.CommandText = query;
        System.Data.IDbDataParameter wordParameter = dbCommand.CreateParameter();
        wordParameter.ParameterName = "@word";
        // A null word is sent as an empty string. The result is true as soon as any matching row
        // is read.
        wordParameter.Value = word ?? string.Empty;
        dbCommand.Parameters.Add(wordParameter);

        System.Data.IDataReader reader = dbCommand.ExecuteReader();
        if (reader.Read())
        {
            val = true;
        }
        else
        {
            val = false;
        }
        reader.Close();
        reader = null;
        dbCommand.Dispose();
        dbCommand = null;
        dbConnection.Close();
        dbConnection = null;

        return val;
    }

    string getDatabasePath(string dbName)
    {
        // Path to the database copy in the persistent data folder
        string filepath = string.Format("{0}/{1}", Application.persistentDataPath, dbName);

        // The copy is made only once; later calls find the file and just build the connection
        // string.
        if (!File.Exists(filepath))
        {
            Debug.Log("Database not in Persistent path");
            // If it doesn't exist, load the db from the StreamingAssets directory
            WWW loadDb = new WWW("jar:file://" + Application.dataPath + "!/assets/" + dbName);
            while (!loadDb.isDone)
            { }

            // A failed load has no database to save, and an empty file here would be used as one.
            if (!string.IsNullOrEmpty(loadDb.error))
            {
                throw new System.Exception("database not loaded: " + loadDb.error);
            }
            // Then save to Application.persistentDataPath
            File.WriteAllBytes(filepath, loadDb.bytes);
            Debug.Log("Database written");
        }

        // Mono.Data.Sqlite takes this URI=file: form as its connection string.
        return "URI=file:" + filepath;
    }
}

public class DBWord : Object
{
    private string word;
    private string phoneticWord;
    public DBWord(string word, string phoneticWord)
    {
        this.word = word;
        this.phoneticWord = phoneticWord;
    }
    public string GetWord()
    {
        return word;
    }
    public string GetPhonetic()
    {
        return phoneticWord;
    }
}
