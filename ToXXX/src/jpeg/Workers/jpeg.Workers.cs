/*
 * Holds the state of a find-and-replace feature as WPF dependency properties, so each setting can
 * be bound and starts from a registered default. Three CommandBinding properties attach
 * ApplicationCommands.Find to different handlers. CloneSettings and OrderParameter copy the
 * current values into a new FindReplaceSettings; the second leaves out the search options unless
 * asked. CreateRegex turns TextToFind into a Regex whose options follow the CaseSensitive and
 * UseRegEx flags, or a fixed set when the caller forces it.
 */
#pragma warning disable 1591
#pragma warning disable 1573
#pragma warning disable 1572
#pragma warning disable 1587
using System;
using System.Windows;
using System.Windows.Input;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using System.Windows.Media.Animation;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using jpeg.Annotations;
using jpeg.Composer;
using jpeg.Workers;
namespace jpeg.Workers
{
	public partial class Advisor : DependencyObject
	{
		public InterpreterEventStrategy _Item;

		private VisitorInterceptorAnnotation m_Parser;
		public Advisor()
		{
		}
		public VisitorInterceptorAnnotation RateParameter => m_Parser;

		/// <summary>
		/// Each read builds a new CommandBinding. This one and the next two all bind
		/// ApplicationCommands.Find, each to a different handler.
		/// </summary>
		public CommandBinding StopParameter
		{
			get
			{
				return new CommandBinding(ApplicationCommands.Find, CountParameter);
			}
		}
		public CommandBinding DeleteParameter
		{
			get
			{
				return new CommandBinding(ApplicationCommands.Find, RestartParameter);
			}
		}
		public CommandBinding QueryParameter
		{
			get
			{
				return new CommandBinding(ApplicationCommands.Find, FillParameter);
			}
		}
		/// <summary>
		/// Bindable collection of editors, null until assigned.
		/// </summary>
		public System.Collections.IEnumerable Editors
		{
			get { return (System.Collections.IEnumerable)GetValue(EditorsProperty); }
			set { SetValue(EditorsProperty, value); }
		}
		public Object CurrentEditor
		{
			get { return GetValue(CurrentEditorProperty); }
			set { SetValue(CurrentEditorProperty, value); }
		}
		/// <summary>
		/// Converter that bindings can reach through this object; registered with a null default.
		/// </summary>
		public System.Windows.Data.IValueConverter InterfaceConverter
		{
			get { return (IValueConverter)GetValue(InterfaceConverterProperty); }
			set { SetValue(InterfaceConverterProperty, value); }
		}
		public static readonly DependencyProperty InterfaceConverterProperty =
		DependencyProperty.Register(
		"InterfaceConverter",
		typeof(System.Windows.Data.IValueConverter), typeof(Advisor),
		new PropertyMetadata(default(IValueConverter)));
		/// <summary>
		/// The default is the boxed integer 0, not null, so CurrentEditor returns 0 until something
		/// is assigned.
		/// </summary>
		public static readonly DependencyProperty CurrentEditorProperty = DependencyProperty.Register(
		"CurrentEditor", typeof(Object), typeof(Advisor)
		, new PropertyMetadata(0));
		public static readonly DependencyProperty EditorsProperty =
		DependencyProperty.Register(
		"Editors",
		typeof(System.Collections.IEnumerable), typeof(Advisor),
		new PropertyMetadata(default(System.Collections.IEnumerable)));
		public string TextToFind
		{
			get { return (string)GetValue(TextToFindProperty); }
			set { SetValue(TextToFindProperty, value); }
		}
		/// <summary>
		/// Defaults to an empty string, for which CreateRegex returns null.
		/// </summary>
		public static readonly DependencyProperty TextToFindProperty = DependencyProperty.Register(
		   "TextToFind", typeof(string), typeof(Advisor)
		   , new UIPropertyMetadata(""));
		public string ReplacementText
		{
			get { return (string)GetValue(ReplacementTextProperty); }
			set { SetValue(ReplacementTextProperty, value); }
		}
		public static readonly DependencyProperty ReplacementTextProperty = DependencyProperty.Register(
		   "ReplacementText", typeof(string), typeof(Advisor)
		   , new UIPropertyMetadata(""));

		public bool UseWildcards
		{
			get { return (bool)GetValue(UseWildcardsProperty); }
			set { SetValue(UseWildcardsProperty, value); }
		}
		/// <summary>
		/// UseWildcards and the five flags registered after it, up to AcceptsReturn, default to
		/// false. Because CaseSensitive starts false, CreateRegex adds IgnoreCase for a fresh
		/// Advisor.
		/// </summary>
		public static readonly DependencyProperty UseWildcardsProperty = DependencyProperty.Register("UseWildcards", typeof(bool), typeof(Advisor), new UIPropertyMetadata(false));
		public bool SearchUp
		{
			get { return (bool)GetValue(SearchUpProperty); }
			set { SetValue(SearchUpProperty, value); }
		}
		public static readonly DependencyProperty SearchUpProperty = DependencyProperty.Register("SearchUp", typeof(bool), typeof(Advisor), new UIPropertyMetadata(false));
		public bool CaseSensitive
		{
			get { return (bool)GetValue(CaseSensitiveProperty); }
			set { SetValue(CaseSensitiveProperty, value); }
		}
		public static readonly DependencyProperty CaseSensitiveProperty = DependencyProperty.Register("CaseSensitive", typeof(bool), typeof(Advisor), new UIPropertyMetadata(false));
		public bool UseRegEx
		{
			get { return (bool)GetValue(UseRegExProperty); }
			set { SetValue(UseRegExProperty, value); }
		}
		public static readonly DependencyProperty UseRegExProperty = DependencyProperty.Register("UseRegEx", typeof(bool), typeof(Advisor), new UIPropertyMetadata(false));
		public bool WholeWord
		{
			get { return (bool)GetValue(WholeWordProperty); }
			set { SetValue(WholeWordProperty, value); }
		}
		public static readonly DependencyProperty WholeWordProperty = DependencyProperty.Register("WholeWord", typeof(bool), typeof(Advisor), new UIPropertyMetadata(false));
		public bool AcceptsReturn
		{
			get { return (bool)GetValue(AcceptsReturnProperty); }
			set { SetValue(AcceptsReturnProperty, value); }
		}
		public static readonly DependencyProperty AcceptsReturnProperty = DependencyProperty.Register("AcceptsReturn", typeof(bool), typeof(Advisor), new UIPropertyMetadata(false));
		public ProxyTaskListener SearchIn
		{
			get { return (ProxyTaskListener)GetValue(SearchInProperty); }
			set { SetValue(SearchInProperty, value); }
		}
		/// <summary>
		/// Starts as ProxyTaskListener.CurrentDocument, and both copy methods pass it along.
		/// </summary>
		public static readonly DependencyProperty SearchInProperty = DependencyProperty.Register("SearchIn", typeof(ProxyTaskListener), typeof(Advisor), new UIPropertyMetadata(ProxyTaskListener.CurrentDocument));
		public double WindowLeft
		{
			get { return (double)GetValue(WindowLeftProperty); }
			set { SetValue(WindowLeftProperty, value); }
		}
		/// <summary>
		/// The default must be the double literal 100.0. DependencyProperty.Register rejects a
		/// default whose type differs from the property type, so 100 would throw when the class is
		/// first used.
		/// </summary>
		public static readonly DependencyProperty WindowLeftProperty = DependencyProperty.Register("WindowLeft", typeof(double), typeof(Advisor), new UIPropertyMetadata(100.0));
		public double WindowTop
		{
			get { return (double)GetValue(WindowTopProperty); }
			set { SetValue(WindowTopProperty, value); }
		}
		public static readonly DependencyProperty WindowTopProperty = DependencyProperty.Register("WindowTop", typeof(double), typeof(Advisor), new UIPropertyMetadata(100.0));
		public bool ShowSearchIn
		{
			get { return (bool)GetValue(ShowSearchInProperty); }
			set { SetValue(ShowSearchInProperty, value); }
		}
		/// <summary>
		/// Because this defaults to true, OrderParameter called without an argument copies only the
		/// window position.
		/// </summary>
		public static readonly DependencyProperty ShowSearchInProperty = DependencyProperty.Register("ShowSearchIn", typeof(bool), typeof(Advisor), new UIPropertyMetadata(true));
		public bool AllowReplace
		{
			get { return (bool)GetValue(AllowReplaceProperty); }
			set { SetValue(AllowReplaceProperty, value); }
		}
		public static readonly DependencyProperty AllowReplaceProperty = DependencyProperty.Register("AllowReplace", typeof(bool), typeof(Advisor), new UIPropertyMetadata(true));
		public Window OwnerWindow
		{
			get { return (Window)GetValue(OwnerWindowProperty); }
			set { SetValue(OwnerWindowProperty, value); }
		}
		/// <summary>
		/// Registered with a null default, so no owner window is set until one is assigned.
		/// </summary>
		public static readonly DependencyProperty OwnerWindowProperty = DependencyProperty.Register("OwnerWindow", typeof(Window), typeof(Advisor), new UIPropertyMetadata(null));
		/// <summary>
		/// Copies every setting, including the window position, into a fresh FindReplaceSettings. A new
		/// setting must be added here and in OrderParameter, or it is dropped from the copy.
		/// </summary>
		FindReplaceSettings CloneSettings()
		{
			FindReplaceSettings config= new FindReplaceSettings();
			config.TextToFind = TextToFind;
			config.ReplacementText = ReplacementText;
			config.UseWildcards = UseWildcards;
			config.SearchUp = SearchUp;
			config.CaseSensitive = CaseSensitive;
			config.UseRegEx = UseRegEx;
			config.WholeWord = WholeWord;
			config.AcceptsReturn = AcceptsReturn;
			config.ShowSearchIn = ShowSearchIn;
			config.AllowReplace = AllowReplace;
			config.SearchIn = SearchIn;
			config.WindowLeft = WindowLeft;
			config.WindowTop = WindowTop;
			return config;
		}
		/// <summary>
		/// The window position is always copied, but the search settings are copied only when
		/// includeSearch is true or ShowSearchIn is false. For example, with ShowSearchIn true and no
		/// argument, only WindowLeft and WindowTop are set.
		/// </summary>
		FindReplaceSettings OrderParameter(bool includeSearch=false)
		{
			FindReplaceSettings config= new FindReplaceSettings();
			if (includeSearch || !ShowSearchIn) {
				config.TextToFind=TextToFind;
				config.ReplacementText=ReplacementText;
				config.UseWildcards=UseWildcards;
				config.SearchUp=SearchUp;
				config.CaseSensitive=CaseSensitive;
				config.UseRegEx=UseRegEx;
				config.WholeWord=WholeWord;
				config.AcceptsReturn=AcceptsReturn;
				config.ShowSearchIn=ShowSearchIn;
				config.AllowReplace=AllowReplace;
				config.SearchIn=SearchIn;
			}
			config.WindowLeft=WindowLeft;
			config.WindowTop=WindowTop;
			return config;
		}
		/// <summary>
		/// Builds the search Regex from TextToFind. When explicitparam is true, the options are
		/// always CultureInvariant, Multiline and IgnoreCase, whatever the flags say. Otherwise
		/// CultureInvariant and Multiline are added only when UseRegEx is false, and IgnoreCase
		/// only when CaseSensitive is false. For example, with UseRegEx and CaseSensitive both true
		/// and no argument, the options stay None.
		/// </summary>
		public Regex CreateRegex(bool explicitparam=false)
		{
			// Callers get null rather than a Regex when the search text is null or empty.
			if (string.IsNullOrEmpty(TextToFind)) return null;
			RegexOptions options= RegexOptions.None;
			// Multiline lets ^ and $ match at each line break, and CultureInvariant keeps
			// case-insensitive matching independent of the current culture.
			if (explicitparam || !UseRegEx) {
				options|=RegexOptions.CultureInvariant|RegexOptions.Multiline;
			}
			if (explicitparam || !CaseSensitive) {
				options|=RegexOptions.IgnoreCase;
			}
			// A line break in the search text matches a line break written either way.
			var pattern = Regex.Replace(TextToFind, @"\r?\n", @"\r?\n");
			// TextToFind serves as the pattern in both modes, so text that is not a valid pattern,
			// such as a lone "(", makes this constructor throw ArgumentException. For a search
			// text of a, CR LF, b, the pattern becomes a\r?\nb.
			return new Regex(pattern, options);
		}
		public void GetParameter(bool forcetask=true)
		{
		}
		public void ReflectParameter()
		{
		}
		public void MoveParameter()
		{
		}
		public void SetParameter(object setup)
		{
		}
		public void PrintParameter(object param, bool verifyselection=false)
		{
		}
		public void ReadParameter(bool insertkey=false)
		{
		}
		public void DefineParameter()
		{
		}
		public void Replace()
		{
			MoveParameter();
		}
		public void CreateParameter()
		{
		}
	}
}
#pragma warning restore 1587
#pragma warning restore 1572
#pragma warning restore 1573
#pragma warning restore 1591
