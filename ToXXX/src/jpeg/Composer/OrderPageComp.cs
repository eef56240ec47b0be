/*
 * Defines a Map subclass built from a ParamDescriptorList but keeping nothing from it. Its private
 * Height property and private event-named methods each return the default of their type, except
 * CloneEvent, which returns true. AddOperSettings answers with the default ErrorCode, and the
 * static constructor calls ProcItem.PostIdentifier and then ProcItem.CalcIdentifier once.
 */
using global::jpeg;
using global::Utils;
using global::jpeg.Composer;
using global::jpeg.Lists;
using global::ToXXX.Serialization;
using global::System.Runtime.Serialization;
using global::System.Runtime.InteropServices;
using global::System.Collections;
using global::System.Runtime.CompilerServices;
using global::ToXXX.Items;
using global::System;
using global::System.Linq;
using TKeyList = global::System.Collections.Generic.IEnumerator<decimal>;
using TCheckArg = global::System.Collections.Generic.IEnumerator<bool>;
using global::System.Collections.Generic;
using global::ToXXX.Strategies;
using element = global::System.Double;
using global::Utils.Gfx;
using global::System.Diagnostics;
using global::Utils.Measurement;
using unit = global::Logging.UnitConverter.MeasureUnit;

namespace jpeg.Composer
{
    
    public class OrderPageComp : Map
    {

        /// <summary>
        /// Reads as 0m, the same value RunEvent returns, so the two private decimals always agree.
        /// </summary>
        private decimal Height
        {
            get { return default(decimal); }
        }

        public override string Name { get { return default(string); } protected set { } }
        
        [SpecialName]
        private decimal RunEvent()
        {
            return default(decimal);
        }

        /// <summary>
        /// The unit alias in the usings names Logging.UnitConverter.MeasureUnit, so this returns
        /// that type's default value.
        /// </summary>
        [SpecialName]
        private unit PrepareEvent()
        {
            return default(unit);
        }

        [SpecialName]
        private FitMode InsertEvent()
        {
            return default(FitMode);
        }

        [SpecialName]
        private FitAlignment ManageEvent()
        {
            return default(FitAlignment);
        }

        [SpecialName]
        private bool CloneEvent()
        {
            return true;
        }

        [SpecialName]
        private ScaleType InstantiateEvent()
        {
            return default(ScaleType);
        }

        [SpecialName]
        private uint ReflectEvent()
        {
            return default(uint);
        }

        /// <summary>
        /// Nothing from settings is kept, so later results are the same for any list passed here,
        /// including null.
        /// </summary>
        public OrderPageComp(ParamDescriptorList settings)
        {
        }

        /// <summary>
        /// Always returns the default ErrorCode whatever position or ini file is passed, and reads neither
        /// argument.
        /// </summary>
        public override ErrorCode AddOperSettings(int position, IniFile ini)
        {
            return default(ErrorCode);
        }

        /// <summary>
        /// Runs before the instance constructor of the first OrderPageComp, so both ProcItem calls
        /// finish before any instance exists.
        /// </summary>
        static OrderPageComp()
        {
            ProcItem.PostIdentifier();
            ProcItem.CalcIdentifier();
        }
    }
}
