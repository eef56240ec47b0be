using System;

namespace jpeg.Properties {
    internal class Predicate {
        public Predicate() {
        }

        static Predicate() {
            ToXXX.Items.ProcItem.PostIdentifier();
            ToXXX.Items.ProcItem.CalcIdentifier();
        }
    }
}
