namespace LorroFen.BrowserExtensions
{
	public enum AutoFillResultStates
	{
		/// <summary>
		/// NotFound is zero, so an unset result reads as not found.
		/// </summary>
		NotFound,
		Found
	}
}
