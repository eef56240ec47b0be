/*
 * Holds a private handle type built on SafeHandleZeroOrMinusOneIsInvalid, so only code inside
 * InstanceProductSerializer can create one. The constructor passes true, so the handle owns its
 * value, and ReleaseHandle reports success without further work.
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
using global::Microsoft.Win32.SafeHandles;

namespace ToXXX.Serialization
{
    public static class InstanceProductSerializer
    {
        
        private sealed class ProductProduct : SafeHandleZeroOrMinusOneIsInvalid
        {

            public ProductProduct() : base(true)
            {
            }

            /// <summary>
            /// The runtime calls this only for an owned handle whose value is neither 0 nor -1. A
            /// new instance starts at 0, so release is skipped until a valid value has been set.
            /// </summary>
            protected override bool ReleaseHandle()
            {
                return true;
            }

            static ProductProduct()
            {
                ProcItem.PostIdentifier();
                ProcItem.CalcIdentifier();
            }
        }
    }
}
