using UnityEngine;
using System.IO;
using System.Xml;
using System.Xml.Serialization;

/* 
 * LevelReader will take in an XML file set up for a particular levels, and read it into
 * that level
 * 
 * Level files are stored in the persistentDataPath (for both reading and writing).
 * 
 * Only the files named *.xml there are listed; right now, there are no checks on file names
 * or whether a file holds XML or not
 */

public static class LevelReaderAndWriter{

	private static string[] levelNames;
	private static string mostRecentLevelAccessed;

//=================================================================
   
    //Writes the Level to its own File, and sets it as the most
    //recent file accessed
	public static void WriteLevelToFile(Level level)
    {
        var serializer = new XmlSerializer(typeof(Level));

        using (TextWriter writer = new StreamWriter(Path.Combine(Application.persistentDataPath, level.levelName + ".xml")))
        {
            serializer.Serialize(writer, level);
            writer.Close();

            // This key must match the one read in LoadAllLevelNames and written in
            // ReadLevelFromFile.
            PlayerPrefs.SetString("Last Accessed File", level.levelName);
        }
	}

    //Returns the Level stored in the specified File, and sets it as the most
    //recent file accessed
    public static Level ReadLevelFromFile(string fileName)
    {
        var serializer = new XmlSerializer(typeof(Level));

        // FileMode.Open throws if the file does not exist.
        FileStream readStream = new FileStream(Path.Combine(Application.persistentDataPath, fileName + ".xml"), FileMode.Open);
        XmlReaderSettings readerSettings = new XmlReaderSettings();
        // DOCTYPE declarations are skipped instead of rejected, and with no resolver no external
        // resource is fetched while reading.
        readerSettings.DtdProcessing = DtdProcessing.Ignore;
        readerSettings.XmlResolver = null;
		Level level;
		using (readStream)
		using (XmlReader reader = XmlReader.Create(readStream, readerSettings))
			level = serializer.Deserialize(reader) as Level;

        PlayerPrefs.SetString("Last Accessed File", fileName);

        return level;
    }

    public static bool CheckIfLevelExists(string fileName)
    {
        return File.Exists(Path.Combine(Application.persistentDataPath, fileName + ".xml"));
    }

    //Reads the internal resource text and converts it into a Level
    public static Level ReadLevelFromInternalFile(string levelName)
    {
        // Resources.Load returns null when no TextAsset has this name, so .text throws.
        string txt = (Resources.Load(levelName, typeof(TextAsset)) as TextAsset).text;

		var serializer = new XmlSerializer(typeof(Level));

        TextReader textReader = new StringReader(txt);

        Level level = serializer.Deserialize(textReader) as Level;

        return level;
    }

	public static void LoadAllLevelNames(){
		// GetFiles returns full paths, which are trimmed to bare names in place; next/previous
		// order follows the order GetFiles returned.
		levelNames = Directory.GetFiles(Application.persistentDataPath, "*.xml");
		for(int i = 0; i < GetNumLevels(); i++){
			levelNames[i] = ExtractFileNameFromPath(levelNames[i]);
		}
		mostRecentLevelAccessed = PlayerPrefs.GetString("Last Accessed File", string.Empty);

		//Check to see if PlayerPrefs "Last Accessed File" contains a nonexistant file
		if(!File.Exists(Path.Combine(Application.persistentDataPath, mostRecentLevelAccessed + ".xml")) && GetNumLevels() > 0)
			mostRecentLevelAccessed = levelNames[0];
	}

	private static string ExtractFileNameFromPath(string path){
		// Keeps the text between the last slash and the last dot, so "/saves/Level1.xml" becomes
		// "Level1"; every listed path has a dot because of the *.xml filter.
		return path.Substring(path.LastIndexOfAny(new char[]{'/', '\\'})+1, 
		                      path.LastIndexOf('.')-(path.LastIndexOfAny(new char[]{'/', '\\'})+1)
		                      );

	}

	/// <summary>
	/// LoadAllLevelNames must run first; before it, levelNames is null.
	/// </summary>
	public static int GetNumLevels(){return levelNames.Length;}
	public static string GetMostRecentLevelAccessed(){return mostRecentLevelAccessed;}
	/// <summary>
	/// Wraps around: with three levels, the third's next is the first. An unknown name returns an
	/// empty string.
	/// </summary>
	public static string GetNextLevelName(string curLevelName){
		for(int i = 0; i < GetNumLevels(); i++){
			if(levelNames[i] == curLevelName)
				if(i+1 < GetNumLevels())
					return levelNames[i+1];
				else
					return levelNames[0];
		}
		return string.Empty;
	}
	public static string GetPreviousLevelName(string curLevelName){
		for(int i = 0; i < GetNumLevels(); i++){
			if(levelNames[i] == curLevelName)
				if(i-1 >= 0)
					return levelNames[i-1];
				else
					return levelNames[GetNumLevels()-1];
		}
		return string.Empty;
	}

	public static string GetLevelNameAtIndex(int index){
		if(0 <= index && index < GetNumLevels()){
			return levelNames[index];
		}
		else{
			Debug.LogWarning("Searching for a levelname out of index; index = " + index + " :: numLevels = " + GetNumLevels());
			return string.Empty;
		}
	}

	public static int GetLevelIndexByName(string levelName){
		for(int i = 0; i < GetNumLevels(); i++){
			if(levelNames[i] == levelName)
				return i;
		}
		
		Debug.LogWarning("Searching by a levelname that wasn't found; levelName = " + levelName);
		return -1;
	}

	private static bool LevelNameExists(string levelName){
		for(int i = 0; i < GetNumLevels(); i++){
			if(levelNames[i] == levelName)
				return true;
		}
		return false;
	}
	public static void DeleteLevel(int index){
		DeleteLevel(GetLevelNameAtIndex(index));
	}
	public static void DeleteLevel(string levelName){
		if(LevelNameExists(levelName))
			File.Delete(Path.Combine(Application.persistentDataPath, levelName + ".xml"));
		// Reloads even when nothing was deleted, and indices after the removed level shift down by
		// one.
		LoadAllLevelNames();
	}
}
