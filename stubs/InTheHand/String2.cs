// Stand-in for InTheHand's String2 (mobile library, not served): hands on to System.String.
namespace InTheHand
{
	public static class String2
	{
		public static bool IsNullOrEmpty(string value)
		{
			return string.IsNullOrEmpty(value);
		}
	}
}
