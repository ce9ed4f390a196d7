/*
 * Holds the settings and the high-score list that XmlSerializer writes as one document.
 * addUserData skips an entry whose name and score both match a stored one, and asc sorts by score
 * from highest to lowest and then keeps the first ten.
 */
using System.Collections;
using System.Collections.Generic;

public class DataList {

	public List<UserData> userDataList = new List<UserData>();
	public int runTime = 0;
	public int isRate = 0;
	public int isMph = 0;

	public int isAutoLock = 0;
	public int isMusic = 1;
	public int isVibrat = 1;
	public string currentUser = string.Empty;
	public string lastRunTime = string.Empty;

	public void addUserData(UserData userData) {
		foreach (UserData i in userDataList) {
			if(i.name.Equals(userData.name) && i.score == userData.score)
			{
				return;
			}
		}
		userDataList.Add(userData);
	}

	public void asc() {
		AscComparer asc = new AscComparer();
		userDataList.Sort(asc);
		if(userDataList.Count > 10) {
			userDataList.RemoveRange(10, userDataList.Count -10);
		}
	}

	public class AscComparer: IComparer<UserData>
	{
		public int Compare(UserData x, UserData y)
		{
			// Comparing y with x reverses the order, so scores 5 and 9 sort as 9, 5.
			return y.score.CompareTo(x.score);
		}
	}
}
