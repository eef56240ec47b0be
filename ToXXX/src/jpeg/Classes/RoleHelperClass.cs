/*
 * Defines a Scriptable subclass whose only override, Name, always reads as null. Its static
 * constructor calls ProcItem.PostIdentifier and then ProcItem.CalcIdentifier once for the type.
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

namespace jpeg.Classes
{
    public class RoleHelperClass : Scriptable
    {

        /// <summary>
        /// The setter body is empty, so a value assigned through it is dropped and the getter keeps
        /// returning null.
        /// </summary>
        public override string Name { get { return default(string); } protected set { } }
        
        public RoleHelperClass()
        {
        }

        static RoleHelperClass()
        {
            ProcItem.PostIdentifier();
            ProcItem.CalcIdentifier();
        }
    }
}
