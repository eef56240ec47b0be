/*
 * Defines an item type whose properties and private helpers all return the default value of their
 * types, while its Init and FillSaveSettings overrides return at once. Its only work is in the
 * static constructor, which calls ProcItem.PostIdentifier and then ProcItem.CalcIdentifier.
 */
using global::jpeg;
using global::Utils;
using global::jpeg.Composer;
using global::jpeg.Lists;
using global::jpeg.Annotations;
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

namespace ToXXX.Items
{
    public class DispatcherItem : TestInterceptorAnnotation
    {

        private ColorSpace Mode
        {
            get { return default(ColorSpace); }
        }

        /// <summary>
        /// This setter and the FileType setter below both have empty bodies, so an assigned value
        /// is dropped. Name still reads as null and FileType as its default.
        /// </summary>
        public override string Name { get { return default(string); } protected set { } }
        public override FileType FileType {
        get { return default(FileType); }
            protected set
        {
        }
        }
        
        [SpecialName]
        private PixelType VerifyEvent()
        {
            return default(PixelType);
        }
        
        public override void Init()
        {
        }

        public override void FillSaveSettings(AlgoEventStrategy spec)
        {
        }

        public DispatcherItem()
        {
        }

        /// <summary>
        /// On the first new DispatcherItem(), this runs before the instance constructor. The base
        /// constructor call then starts TestInterceptorAnnotation's own static constructor, so the
        /// ProcItem pair runs once for each class.
        /// </summary>
        static DispatcherItem()
        {
            ProcItem.PostIdentifier();
            ProcItem.CalcIdentifier();
        }
    }
}
