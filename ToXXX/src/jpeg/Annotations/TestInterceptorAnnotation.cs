/*
 * Provides an abstract base derived from Scriptable. It adds only a public parameterless
 * constructor and a static constructor that calls ProcItem.PostIdentifier and then
 * ProcItem.CalcIdentifier.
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

namespace jpeg.Annotations
{
    public abstract class TestInterceptorAnnotation : Scriptable
    {

        public TestInterceptorAnnotation()
        {
        }

        /// <summary>
        /// Runs once for the type, at the latest when any subclass is first constructed, and after
        /// that subclass's own static constructor.
        /// </summary>
        static TestInterceptorAnnotation()
        {
            ProcItem.PostIdentifier();
            ProcItem.CalcIdentifier();
        }
    }
}
