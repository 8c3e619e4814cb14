/*
 * Stores the level and score as two binary-serialized files under the persistent data path, and
 * each save overwrites its file. Loads read a file back through a binder that accepts only the two
 * save types. When the file is missing, a load tries a fixed absolute device path and copies any
 * value found there to the usual location. Otherwise it returns the defaults: level 1 and score 0.
 * The collision script reads these values, changes them and writes them back.
 */
using System.IO;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using UnityEngine;

public class SaveLoad : MonoBehaviour {

    public static void SaveGameLevel(int level) {
        GameLevelClass gameLevel = new GameLevelClass();
        gameLevel.currentLevel = level;

        BinaryFormatter binaryFormatter = new BinaryFormatter();
        string filename = Application.persistentDataPath + "/" + levelFile;
        // File.Create truncates an existing file, so each save replaces the earlier value.
        using (FileStream fileStream = File.Create(filename))
        {
            binaryFormatter.Serialize(fileStream, gameLevel);
        }
    }

    public static int LoadGameLevel() {
        string filename = Application.persistentDataPath + "/" + levelFile;

        if (File.Exists(filename))
        {
            BinaryFormatter binaryFormatter = new BinaryFormatter();
            // Any type name in the stream other than the two save types makes the binder throw a
            // SerializationException, which is not caught here.
            binaryFormatter.Binder = new SaveDataBinder();

            GameLevelClass gameLevel = null;
            using (FileStream fileStream = File.Open(filename, FileMode.Open))
            {
                gameLevel = (GameLevelClass)binaryFormatter.Deserialize(fileStream);
            }
            return gameLevel.currentLevel;
            
        }
        else
        {
            Debug.Log("checking level existing file.... ");
            // Fixed absolute fallback path, checked only when the file under persistentDataPath
            // does not exist.
            string androidFilename = "/data/data/com.ss.superslice/files/"+levelFile;
            if (File.Exists(androidFilename))
            {
                Debug.Log("existing level file found.... ");
                BinaryFormatter binaryFormatter = new BinaryFormatter();
                binaryFormatter.Binder = new SaveDataBinder();

                GameLevelClass gameLevel = null;
                using (FileStream fileStream = File.Open(androidFilename, FileMode.Open))
                {
                    gameLevel = (GameLevelClass)binaryFormatter.Deserialize(fileStream);
                }
                // Writes the value under persistentDataPath so later loads take the first branch.
                SaveGameLevel(gameLevel.currentLevel);
                return gameLevel.currentLevel;
            }

            // Default when neither file exists: the first level is 1.
            return 1;
        }
    }

    public static void SaveGameScore(int score)
    {
         ScoreControlClass gameScore = new ScoreControlClass();
        gameScore.score = score;

        BinaryFormatter binaryFormatter = new BinaryFormatter();
        string filename = Application.persistentDataPath + "/" + scoreFile;
        using (FileStream fileStream = File.Create(filename))
        {
            binaryFormatter.Serialize(fileStream, gameScore);
        }
    }

    public static int LoadGameScore()
    {
        string filename = Application.persistentDataPath + "/" + scoreFile;

        if (File.Exists(filename))
        {
            BinaryFormatter binaryFormatter = new BinaryFormatter();
            binaryFormatter.Binder = new SaveDataBinder();

            ScoreControlClass gameScore = null;
            using (FileStream fileStream = File.Open(filename, FileMode.Open))
            {
                gameScore = (ScoreControlClass)binaryFormatter.Deserialize(fileStream);
            }
            return gameScore.score;

        }
        else
        {
            Debug.Log("checking score existing file.... ");
            string androidFilename = "/data/data/com.ss.superslice/files/" + scoreFile;
            if (File.Exists(androidFilename))
            {
                Debug.Log("existing score file found.... ");
                BinaryFormatter binaryFormatter = new BinaryFormatter();
                binaryFormatter.Binder = new SaveDataBinder();

                ScoreControlClass score = null;
                using (FileStream fileStream = File.Open(androidFilename, FileMode.Open))
                {
                    score = (ScoreControlClass)binaryFormatter.Deserialize(fileStream);
                }
                // Copies the found score to persistentDataPath so that path is used from then on.
                SaveGameScore(score.score);
                return score.score;
            }
            // Default score when neither file exists.
            return 0;
        }
    }
    /// <summary>
    /// Both file names are joined to a directory with "/" by every save and load.
    /// </summary>
    private static string levelFile = "gameLevel.gd";
    private static string scoreFile = "gameScore.gd";

    // Only the save data types may be read back from a save file.
    private sealed class SaveDataBinder : SerializationBinder
    {
        /// <summary>
        /// Matches on the full type name only and ignores assemblyName.
        /// </summary>
        public override System.Type BindToType(string assemblyName, string typeName)
        {
            if (typeName == typeof(GameLevelClass).FullName) return typeof(GameLevelClass);
            if (typeName == typeof(ScoreControlClass).FullName) return typeof(ScoreControlClass);
            throw new SerializationException("Unexpected type in save file: " + typeName);
        }
    }
}
