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
		/// <summary>
		/// Holds the find and replace settings as dependency properties so they can be bound. As a
		/// DependencyObject it may only be read or written on the thread that created it.
		/// </summary>
		public Advisor()
		{
		}
		public VisitorInterceptorAnnotation RateParameter => m_Parser;

		/// <summary>
		/// Each read builds a new CommandBinding for ApplicationCommands.Find, so adding two reads
		/// to a collection registers the handler twice.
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
		public System.Collections.IEnumerable Editors
		{
			get { return (System.Collections.IEnumerable)GetValue(dispatcher); }
			set { SetValue(dispatcher, value); }
		}
		public Object CurrentEditor
		{
			get { return GetValue(policy); }
			set { SetValue(policy, value); }
		}
		public System.Windows.Data.IValueConverter InterfaceConverter
		{
			get { return (IValueConverter)GetValue(m_Tests); }
			set { SetValue(m_Tests, value); }
		}
		public static readonly DependencyProperty m_Tests =
		DependencyProperty.Register(
		"InterfaceConverter",
		typeof(System.Windows.Data.IValueConverter), typeof(Advisor),
		new PropertyMetadata(default(IValueConverter)));
		/// <summary>
		/// The default is the boxed integer 0, not null, so CurrentEditor reads as 0 until
		/// something sets it.
		/// </summary>
		public static readonly DependencyProperty policy = DependencyProperty.Register(
		"CurrentEditor", typeof(Object), typeof(Advisor)
		, new PropertyMetadata(0));
		public static readonly DependencyProperty dispatcher =
		DependencyProperty.Register(
		"Editors",
		typeof(System.Collections.IEnumerable), typeof(Advisor),
		new PropertyMetadata(default(System.Collections.IEnumerable)));
		public string TextToFind
		{
			get { return (string)GetValue(_Struct); }
			set { SetValue(_Struct, value); }
		}
		public static readonly DependencyProperty _Struct = DependencyProperty.Register(
		   "TextToFind", typeof(string), typeof(Advisor)
		   , new UIPropertyMetadata(""));
		public string ReplacementText
		{
			get { return (string)GetValue(_Pool); }
			set { SetValue(_Pool, value); }
		}
		public static readonly DependencyProperty _Pool = DependencyProperty.Register(
		   "ReplacementText", typeof(string), typeof(Advisor)
		   , new UIPropertyMetadata(""));

		public bool UseWildcards
		{
			get { return (bool)GetValue(_Filter); }
			set { SetValue(_Filter, value); }
		}
		public static readonly DependencyProperty _Filter = DependencyProperty.Register("UseWildcards", typeof(bool), typeof(Advisor), new UIPropertyMetadata(false));
		public bool SearchUp
		{
			get { return (bool)GetValue(_Proc); }
			set { SetValue(_Proc, value); }
		}
		public static readonly DependencyProperty _Proc = DependencyProperty.Register("SearchUp", typeof(bool), typeof(Advisor), new UIPropertyMetadata(false));
		public bool CaseSensitive
		{
			get { return (bool)GetValue(_ConsumerAttr); }
			set { SetValue(_ConsumerAttr, value); }
		}
		public static readonly DependencyProperty _ConsumerAttr = DependencyProperty.Register("CaseSensitive", typeof(bool), typeof(Advisor), new UIPropertyMetadata(false));
		public bool UseRegEx
		{
			get { return (bool)GetValue(attrAttr); }
			set { SetValue(attrAttr, value); }
		}
		public static readonly DependencyProperty attrAttr = DependencyProperty.Register("UseRegEx", typeof(bool), typeof(Advisor), new UIPropertyMetadata(false));
		public bool WholeWord
		{
			get { return (bool)GetValue(_ProductAttr); }
			set { SetValue(_ProductAttr, value); }
		}
		public static readonly DependencyProperty _ProductAttr = DependencyProperty.Register("WholeWord", typeof(bool), typeof(Advisor), new UIPropertyMetadata(false));
		public bool AcceptsReturn
		{
			get { return (bool)GetValue(m_BaseAttr); }
			set { SetValue(m_BaseAttr, value); }
		}
		public static readonly DependencyProperty m_BaseAttr = DependencyProperty.Register("AcceptsReturn", typeof(bool), typeof(Advisor), new UIPropertyMetadata(false));
		public ProxyTaskListener SearchIn
		{
			get { return (ProxyTaskListener)GetValue(m_EventAttr); }
			set { SetValue(m_EventAttr, value); }
		}
		/// <summary>
		/// A new instance searches the current document until SearchIn is changed.
		/// </summary>
		public static readonly DependencyProperty m_EventAttr = DependencyProperty.Register("SearchIn", typeof(ProxyTaskListener), typeof(Advisor), new UIPropertyMetadata(ProxyTaskListener.CurrentDocument));
		public double WindowLeft
		{
			get { return (double)GetValue(parameterAttr); }
			set { SetValue(parameterAttr, value); }
		}
		/// <summary>
		/// Both window coordinates start at 100.0 until they are set or restored.
		/// </summary>
		public static readonly DependencyProperty parameterAttr = DependencyProperty.Register("WindowLeft", typeof(double), typeof(Advisor), new UIPropertyMetadata(100.0));
		public double WindowTop
		{
			get { return (double)GetValue(serviceAttr); }
			set { SetValue(serviceAttr, value); }
		}
		public static readonly DependencyProperty serviceAttr = DependencyProperty.Register("WindowTop", typeof(double), typeof(Advisor), new UIPropertyMetadata(100.0));
		public bool ShowSearchIn
		{
			get { return (bool)GetValue(m_PageAttr); }
			set { SetValue(m_PageAttr, value); }
		}
		/// <summary>
		/// ShowSearchIn and AllowReplace default to true, while every other flag starts false.
		/// </summary>
		public static readonly DependencyProperty m_PageAttr = DependencyProperty.Register("ShowSearchIn", typeof(bool), typeof(Advisor), new UIPropertyMetadata(true));
		public bool AllowReplace
		{
			get { return (bool)GetValue(m_InterceptorAttr); }
			set { SetValue(m_InterceptorAttr, value); }
		}
		public static readonly DependencyProperty m_InterceptorAttr = DependencyProperty.Register("AllowReplace", typeof(bool), typeof(Advisor), new UIPropertyMetadata(true));
		public Window OwnerWindow
		{
			get { return (Window)GetValue(taskAttr); }
			set { SetValue(taskAttr, value); }
		}
		public static readonly DependencyProperty taskAttr = DependencyProperty.Register("OwnerWindow", typeof(Window), typeof(Advisor), new UIPropertyMetadata(null));
		/// <summary>
		/// Copies every setting, including the window position, into a fresh InitializerAttr. A new
		/// setting must be added here and in OrderParameter, or it is dropped from the copy.
		/// </summary>
		InitializerAttr CloneParameter()
		{
			InitializerAttr config= new InitializerAttr();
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
		/// includei is true or ShowSearchIn is false. For example, with ShowSearchIn true and no
		/// argument, only WindowLeft and WindowTop are set.
		/// </summary>
		InitializerAttr OrderParameter(bool includei=false)
		{
			InitializerAttr config= new InitializerAttr();
			if (includei || !ShowSearchIn) {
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
		/// Returns null when TextToFind is null or empty, so callers must check before matching.
		/// </summary>
		public Regex InstantiateParameter(bool explicitparam=false)
		{
			if (string.IsNullOrEmpty(TextToFind)) return null;
			RegexOptions options= RegexOptions.None;
			// explicitparam forces CultureInvariant and Multiline even when UseRegEx is set.
			// Below, it also forces IgnoreCase whatever CaseSensitive holds. With UseRegEx true,
			// CaseSensitive false and no argument, only IgnoreCase is set.
			if (explicitparam || !UseRegEx) {
				options|=RegexOptions.CultureInvariant|RegexOptions.Multiline;
			}
			if (explicitparam || !CaseSensitive) {
				options|=RegexOptions.IgnoreCase;
			}
			// A line break in the search text matches a line break written either way.
			var vVisitor = Regex.Replace(TextToFind, @"\r?\n", @"\r?\n");
			// Throws ArgumentException when the pattern is not valid regular-expression syntax.
			Regex re= new Regex(vVisitor, options);
			return re;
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
