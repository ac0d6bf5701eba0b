/*
 * Treats a response status as success only when its numeric value is positive.
 */
namespace GooglePlayGames.BasicApi
{
	public class CommonTypesUtil
	{
		public static bool StatusIsSuccess(ResponseStatus status)
		{
			return (int)status > 0;
		}
	}
}
