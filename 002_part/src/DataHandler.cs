/*
 * Stores a DataList of settings and top scores as XML in moto.xml under Unity's persistent data
 * path. Each save method runs the same read-modify-write cycle: LoadData reads the whole file, or
 * builds a fresh DataList when none exists, one value is changed, and the full list is serialized
 * back over the file. Every method catches and ignores all exceptions, so callers get no signal
 * when a read or write fails.
 */
using System.IO;
using System.Xml.Serialization;
using UnityEngine;

public class DataHandler
{
	/// <summary>
	/// One instance is refilled with a new name and score on each SaveData call.
	/// </summary>
	UserData userData;

	string fileLocation = Application.persistentDataPath;
	string fileName = "moto.xml";

	public DataHandler()
	{
		userData = new UserData ();
	}

	/// <summary>
	/// Returns a DataList with default values when the file is missing, and null when the file
	/// exists but reading or deserializing it throws.
	/// </summary>
	public DataList LoadData()
	{
		DataList mList = null;

		try
		{
			if(File.Exists(fileLocation + "/" +fileName))
			{
				XmlSerializer mSerializer = new XmlSerializer(typeof(DataList));
				// The reader is closed whether Deserialize succeeds or throws.
				using (StreamReader mReader = new StreamReader(fileLocation + "/" +fileName))
				{
					mList = mSerializer.Deserialize(mReader) as DataList;
				}
			}
			else
			{
				// A fresh list carries its field defaults, such as isMusic and isVibrat set to 1.
				mList = new DataList();
			}
		}
		catch
		{
		}

		return mList;
	}

	/// <summary>
	/// Adds the entry unless the same name and score is already stored, sorts, keeps ten and
	/// writes; if LoadData returns null, the dereference throws inside the try and the file is left
	/// unchanged.
	/// </summary>
	public void SaveData(string name,int score) {
		try
		{
			userData.name = name;
			userData.score = score;
			DataList mList = LoadData();
			mList.addUserData(userData);
			mList.asc();

			// A StreamWriter opened on a path replaces the file's contents, so the serialized list
			// overwrites the old file.
			using (StreamWriter mWriter = new StreamWriter(fileLocation + "/" +fileName))
			{
				XmlSerializer mSerializer = new XmlSerializer(typeof(DataList));
				mSerializer.Serialize(mWriter, mList);
			}

		}
		catch
		{
		}
	}

	/// <summary>
	/// Like the other setting savers below, this loads the whole list, changes one value and
	/// rewrites the whole file.
	/// </summary>
	public void saveMusicStatus(int status) {
		try
		{
			DataList mList = LoadData();
			mList.isMusic = status;

			using (StreamWriter mWriter = new StreamWriter(fileLocation + "/" +fileName))
			{
				XmlSerializer mSerializer = new XmlSerializer(typeof(DataList));
				mSerializer.Serialize(mWriter, mList);
			}

		}
		catch
		{
		}
	}

	public void saveVibratStatus(int status) {
		try
		{
			DataList mList = LoadData();
			mList.isVibrat = status;

			using (StreamWriter mWriter = new StreamWriter(fileLocation + "/" +fileName))
			{
				XmlSerializer mSerializer = new XmlSerializer(typeof(DataList));
				mSerializer.Serialize(mWriter, mList);
			}

		}
		catch
		{
		}
	}

	public void saveRuntime(int runTime) {
		try
		{
			DataList mList = LoadData();
			mList.runTime = runTime;

			using (StreamWriter mWriter = new StreamWriter(fileLocation + "/" +fileName))
			{
				XmlSerializer mSerializer = new XmlSerializer(typeof(DataList));
				mSerializer.Serialize(mWriter, mList);
			}

		}
		catch
		{
		}
	}

	public void saveRateStatus(int isRate) {
		try
		{
			DataList mList = LoadData();
			mList.isRate = isRate;

			using (StreamWriter mWriter = new StreamWriter(fileLocation + "/" +fileName))
			{
				XmlSerializer mSerializer = new XmlSerializer(typeof(DataList));
				mSerializer.Serialize(mWriter, mList);
			}

		}
		catch
		{
		}
	}

	public void saveCurrentUser(string currentUser) {
		try
		{
			DataList mList = LoadData();
			mList.currentUser = currentUser;

			using (StreamWriter mWriter = new StreamWriter(fileLocation + "/" +fileName))
			{
				XmlSerializer mSerializer = new XmlSerializer(typeof(DataList));
				mSerializer.Serialize(mWriter, mList);
			}

		}
		catch
		{
		}
	}

	public void saveIsMph(int isMph) {
		try
		{
			DataList mList = LoadData();
			mList.isMph = isMph;

			using (StreamWriter mWriter = new StreamWriter(fileLocation + "/" +fileName))
			{
				XmlSerializer mSerializer = new XmlSerializer(typeof(DataList));
				mSerializer.Serialize(mWriter, mList);
			}

		}
		catch
		{
		}
	}

	public void saveLockScreen(int isAutoLock) {
		try
		{
			DataList mList = LoadData();
			mList.isAutoLock = isAutoLock;

			using (StreamWriter mWriter = new StreamWriter(fileLocation + "/" +fileName))
			{
				XmlSerializer mSerializer = new XmlSerializer(typeof(DataList));
				mSerializer.Serialize(mWriter, mList);
			}
		}
		catch
		{
		}
	}

	public void saveLastRunTime(string lastRunTime) {
		try
		{
			DataList mList = LoadData();
			mList.lastRunTime = lastRunTime;

			using (StreamWriter mWriter = new StreamWriter(fileLocation + "/" +fileName))
			{
				XmlSerializer mSerializer = new XmlSerializer(typeof(DataList));
				mSerializer.Serialize(mWriter, mList);
			}

		}
		catch
		{
		}
	}
}
