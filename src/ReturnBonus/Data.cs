namespace ReturnBonus
{
	/// <summary>
	/// The return bonus event's values. Index 0 of the task arrays is the login task, 1 to 3 the
	/// day 1 to day 3 match tasks.
	/// </summary>
	public class Data
	{
		public int[] TaskBonusAmount = new int[4];

		public int TaskRequiredGamesPerDay;

		public int LeaveDays;

		public int[] TaskStatus = new int[4];
	}
}
