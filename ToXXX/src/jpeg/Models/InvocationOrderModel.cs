using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Threading;
using Utils.Controls;
using Utils.Gfx;
using Utils;
using Orc;
using Microsoft.Win32;
using System.Windows.Markup;
using ToXXX.Items;
using ToXXX.Strategies;
using ToXXX.Composer;
using jpeg.Lists;
using ToXXX;
using ToXXX.Stages;
using TaskProcessor;
using Utils.Serialization;
using ToXXX.Serialization;
using ToXXX.Definitions;
using Utils.Archive;
using ToXXX.Consumers;
using jpeg.Workers;
using System.Windows.Markup;
using System.Runtime.CompilerServices;
using System.ComponentModel;
using System.CodeDom.Compiler;
using System.Runtime.InteropServices;

namespace jpeg.Models
{
    public class InvocationOrderModel : Window, INotifyPropertyChanged, IComponentConnector
    {
        #region INotifyPropertyChanged properties definition
        private Dictionary<string, object> m_Parameter;

        private IniFile fieldIniFile;

        private IniFile m_Encoder;

        private ParamDescriptorList calcParamDescriptorList;

        private PropertyChangedEventHandler m_PropertyChanged;

        [MethodImpl(MethodImplOptions.NoInlining)]
        [SpecialName]
        public bool DefineAttr()
        {
            return true;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        [SpecialName]
        private void CreateAttr(bool isasset)
        {
        }

        public event PropertyChangedEventHandler PropertyChanged
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            add
            {
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            remove
            {
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected virtual void OnPropertyChanged(string name)
        {
        }

        private bool m_Dic;

        private Dictionary<string, object> m_Cfg;

        #endregion

        internal System.Windows.Controls.Button Export_btn;
        internal System.Windows.Controls.Button Import_btn;
        internal System.Windows.Controls.Button ResetToDefault_btn;
        internal System.Windows.Controls.Button Help_btn;
        internal System.Windows.Controls.TabControl Tab_cnt;
        internal System.Windows.Controls.TabItem Common_tab;
        internal System.Windows.Controls.Grid Jpg_grd;
        internal System.Windows.Controls.ComboBox JpegColorspace_cbx;
        internal Utils.Controls.DecimalUpDown JpegQuality_spn;
        internal System.Windows.Controls.Grid Pdf_grd;
        internal System.Windows.Controls.ComboBox PdfMultipage_cbx;
        internal System.Windows.Controls.TextBox PdfCombineFile_edt;
        internal System.Windows.Controls.CheckBox PdfOcr_cbx;
        internal Utils.Controls.MultiSelectComboBox PdfOCRLanguage_cbx;
        internal System.Windows.Controls.CheckBox MakePdfA_cbx;
        internal System.Windows.Controls.Grid Png_grd;
        internal System.Windows.Controls.ComboBox PngColorspace_cbx;
        internal System.Windows.Controls.Grid Tif_grd;
        internal System.Windows.Controls.ComboBox TiffColorspace_cbx;
        internal System.Windows.Controls.ComboBox TiffCompression_cbx;
        internal System.Windows.Controls.ComboBox TiffMultipage_cbx;
        internal System.Windows.Controls.TextBox TiffCombineFile_edt;
        internal System.Windows.Controls.TabItem Advanced_tab;
        internal Utils.Controls.PropertyGrid Advanced_pg;
        internal System.Windows.Controls.TabItem FileExtensionAliases_tab;
        internal Utils.Controls.PropertyGrid FileExtensionAliases_pg;
        internal System.Windows.Controls.TabItem EditOper_tab;
        internal System.Windows.Controls.Button AddNew_btn;
        internal System.Windows.Controls.Button MoveUp;
        internal System.Windows.Controls.Button MoveDown;
        internal System.Windows.Controls.Button DeleteOper_btn;
        internal Utils.Controls.PropertyGrid EditOper_pg;
        internal System.Windows.Controls.Button Ok_btn;

        private bool m_Loaded;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public InvocationOrderModel(ParamDescriptorList val)
        {

        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void SelectConsumer(object value, RoutedEventArgs attr)
        {

        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void CheckConsumer(object caller, RoutedEventArgs bind)
        {

        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void MapConsumer()
        {

        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void NewConsumer(ComboBox spec, MultipageType cfg, int serv4)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void DestroyConsumer(ComboBox system, out MultipageType engine, out int from)
        {
            engine = (MultipageType)(from = -1);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool VisitConsumer()
        {
            return true;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void VerifyConsumer(object sender, SelectionChangedEventArgs bind)
        {

        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void CustomizeConsumer(object cfg, SelectionChangedEventArgs env)
        {

        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool CalculateConsumer(ref string text, string info)
        {
            return true;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private PixelType SearchConsumer(ComboBox dispatcher, PixelType service3)
        {
            return default(PixelType);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void EnableConsumer()
        {

        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void RevertConsumer(IniFile fileIni5)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private PropertyItemList ComputeAttr(in IniFile otherIniFile)
        {
            return null;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ChangeAttr()
        {

        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ResolveAttr(int heightGrid1)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ForgotAttr(object nodemaps, SelectionChangedEventArgs task)
        {

        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void UpdateAttr(object sender, RoutedEventArgs col)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void SetupAttr(object _, RoutedEventArgs spec)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void FindAttr(object setup, RoutedEventArgs config)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void PushAttr(object def, RoutedEventArgs result)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private int AssetAttr(TabItem setup)
        {
            return 0;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static PropertyItemList ExcludeAttr(in IniFile fileIni)
        {
            return null;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void RunAttr(object sender, RoutedEventArgs bind)
        {

        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ListAttr()
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void CallAttr(ProcId tagProcId)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void PrepareAttr(object val, RoutedEventArgs evtAttr)
        {
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ValidateAttr(object spec, RoutedEventArgs spec1)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void InsertAttr(object ident, RoutedEventArgs spec)
        {
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void AwakeAttr(object sender, RoutedEventArgs last)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ManageAttr(object caller, RoutedEventArgs spec)
        {
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void SortAttr(object engine, RoutedEventArgs isbatch)
        {

        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void CloneAttr(object make, RoutedEventArgs rev1)
        {
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool OrderAttr()
        {
            return true;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void SelectedRow_PreviewKeyDown(object sender, KeyEventArgs e)
        {
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void InstantiateAttr(object item, RoutedEventArgs spec)
        {
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void GetAttr(object item, RoutedEventArgs val)
        {
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ReflectAttr(List<ItemBase> params_list)
        {
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal PropertyItemList MoveAttr(in IniFile fileIni)
        {
            return null;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void SetAttr(List<string> methods)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        [DebuggerNonUserCode()]
        [GeneratedCode("PresentationBuildTasks", "4.0.0.0")]
        public void InitializeComponent()
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        [GeneratedCode("PresentationBuildTasks", "4.0.0.0")]
        [DebuggerNonUserCode()]
        void IComponentConnector.Connect(int connectionId, object target)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void PrintAttr(ref AdvisorAttr fold)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ReadAttr(string selected)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        static InvocationOrderModel()
        {
            ProcItem.PostIdentifier();
            ProcItem.CalcIdentifier();
        }

        [StructLayout(LayoutKind.Auto)]
        private struct AdvisorAttr
        {
            public Microsoft.Win32.OpenFileDialog itemAttr;
            public InvocationOrderModel parserAttr;
        }

        [Serializable]
        private sealed class ReponseItem
        {
            public static readonly ReponseItem factoryAttr;
            public static Func<string, string> m_ProxyAttr;
            public static Comparison<string> m_BroadcasterAttr;

            [MethodImpl(MethodImplOptions.NoInlining)]
            static ReponseItem()
            {
                ProcItem.PostIdentifier();
                ProcItem.CalcIdentifier();
                ProcItem.QueryIdentifier();
                AttrAttrItem.AddFactory();
                factoryAttr = new ReponseItem();
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            public ReponseItem()
            {
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal string RunOrder(string x)
            {
                return null;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal int ListOrder(string a, string b)
            {
                return 0;
            }
        }
    }
}
