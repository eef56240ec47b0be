/*
 * Defines a record type whose page methods do no work. Each bool method returns true and each void
 * method returns at once, whatever argument it gets. The static constructor calls
 * ProcItem.PostIdentifier and then ProcItem.CalcIdentifier once, before the type is first used.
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
using global::jpeg.Properties;
using global::jpeg.Annotations;

namespace ToXXX.Records
{
    public class AttrEventRecord : FieldTaskProperty
    {

        /// <summary>
        /// Gives true for either value of containsfirst, so callers can't use the result to tell
        /// the two cases apart.
        /// </summary>
        public bool AwakePage(bool containsfirst)
        {
            return true;
        }

        private void ManagePage(bool haveinit)
        {
        }

        internal bool SortPage()
        {
            return true;
        }

        private void ClonePage()
        {
        }

        private void OrderPage(RuleReevaluationBehavior def)
        {
        }

        private bool InstantiatePage()
        {
            return true;
        }

        /// <summary>
        /// Returns true for any asset string, including null or empty, because the body never looks
        /// at it.
        /// </summary>
        public override bool NewInitializer(string asset)
        {
            return true;
        }

        private void GetPage()
        {
        }

        static AttrEventRecord()
        {
            ProcItem.PostIdentifier();
            ProcItem.CalcIdentifier();
        }
    }
}
