using System.Windows.Input;

namespace jpeg.Workers
{
	public partial class Advisor
	{
		private void CountParameter(object sender, ExecutedRoutedEventArgs e)
		{
		}

		private void RestartParameter(object sender, ExecutedRoutedEventArgs e)
		{
		}

		private void FillParameter(object sender, ExecutedRoutedEventArgs e)
		{
		}
	}

	/// <summary>
	/// The find and replace settings that Advisor copies out.
	/// </summary>
	public class FindReplaceSettings
	{
		public string TextToFind;
		public string ReplacementText;
		public bool UseWildcards;
		public bool SearchUp;
		public bool CaseSensitive;
		public bool UseRegEx;
		public bool WholeWord;
		public bool AcceptsReturn;
		public bool ShowSearchIn;
		public bool AllowReplace;
		public ProxyTaskListener SearchIn;
		public double WindowLeft;
		public double WindowTop;
	}

	/// <summary>
	/// CurrentDocument is the only member and also the default value of SearchIn.
	/// </summary>
	public enum ProxyTaskListener
	{
		CurrentDocument
	}

	/// <summary>
	/// Has no named members.
	/// </summary>
	public enum InterpreterEventStrategy
	{
	}
}
