/*
 * Four decimal margins that read from and write to positions 0 to 3 of a prefix plus "Margins" key
 * in the order left, top, right, bottom. Create, Clone, CopyFrom and IsEqual build, copy and
 * compare them.
 */
namespace Logging
{
    public class Margins
    {
        public decimal Left, Top, Right, Bottom;

        /// <summary>
        /// Starts all four margins at zero.
        /// </summary>
        public Margins()
        {
            Left = Top = Right = Bottom = 0M;
        }

        public Margins(decimal left, decimal top, decimal right, decimal bottom)
        {
            Left = left;
            Top = top;
            Right = right;
            Bottom = bottom;
        }

        /// <summary>
        /// The four decimal arguments are the defaults used for absent positions, not initial
        /// values.
        /// </summary>
        public static Margins Create(IniFile ini, string section, string prefix, decimal left, decimal top, decimal right, decimal bottom)
        {
            var margins = new Margins();
            margins.ReadFrom(ini, section, prefix, left, top, right, bottom);
            return margins;
        }

        /// <summary>
        /// Requires a non-null other: unlike IsEqual there is no null test, so null throws
        /// NullReferenceException.
        /// </summary>
        public void CopyFrom(Margins other)
        {
            Left = other.Left;
            Top = other.Top;
            Right = other.Right;
            Bottom = other.Bottom;
        }

        public bool IsEqual(in Margins other)
        {
            return other != null && (
                Left == other.Left &&
                Top == other.Top &&
                Right == other.Right &&
                Bottom == other.Bottom);
        }

        public Margins Clone()
        {
            return new Margins() { Left = Left, Top = Top, Right = Right, Bottom = Bottom };
        }

        public void ReadFrom(IniFile ini, string section, string prefix, decimal left, decimal top, decimal right, decimal bottom)
        {
            string key = prefix + "Margins";
            Left = ini.GetDecimal(section, key, left, 0);
            Top = ini.GetDecimal(section, key, top, 1);
            Right = ini.GetDecimal(section, key, right, 2);
            Bottom = ini.GetDecimal(section, key, bottom, 3);
        }

        /// <summary>
        /// Uses the same positions as ReadFrom, so a write followed by a read returns the same
        /// values.
        /// </summary>
        public void WriteTo(IniFile ini, string section, string prefix)
        {
            string key = prefix + "Margins";
            ini.SetDecimal(section, key, Left, 0);
            ini.SetDecimal(section, key, Top, 1);
            ini.SetDecimal(section, key, Right, 2);
            ini.SetDecimal(section, key, Bottom, 3);
        }
    }
}
