namespace LorroFen.BrowserExtensions
{
	public enum AutoFillMode
	{
		/// <summary>
		/// Set to -1 so that ReplaceValue, the zero value, is the default mode.
		/// </summary>
		UnselectableLabel = -1,
		ReplaceValue,
		Click,
		Focus,
		CssSelector,
		Name,
		Id,
		Class
	}
}
