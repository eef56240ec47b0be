/*
 * Turns the raw fields of a Win32FindData into a FileRecord with a 64-bit size and DateTime times.
 * JoinHalves joins each pair of 32-bit halves, and ToDateTime passes the joined time values to
 * DateTime.FromFileTime.
 */
#pragma warning disable 1591
#pragma warning disable 1573
#pragma warning disable 1572
#pragma warning disable 1587
using System;
using System.IO;
using ToXXX.Records;
namespace jpeg.Models
{
	/// <summary>
	/// Read-only snapshot built from a Win32FindData. ToString returns Name so lists display it
	/// directly.
	/// </summary>
	[Serializable]
	public class FileRecord
	{
		public readonly FileAttributes Attributes;
		public readonly DateTime lastWriteTime;
		public readonly DateTime lastAccessTime;
		public readonly DateTime creationTime;
		public readonly long Size;
		public readonly string Name;
		public readonly string AlternateName;
		public DateTime LastAccessTime
		{
			get
			{
				return lastAccessTime;
			}
		}
		public DateTime LastWriteTime
		{
			get
			{
				return lastWriteTime;
			}
		}
		public DateTime CreationTime
		{
			get
			{
				return creationTime;
			}
		}
		public override string ToString()
		{
			return Name;
		}
		internal FileRecord(string name, Win32FindData data)
		{
			// Name comes from the argument rather than from data.cFileName, while AlternateName is
			// taken from the record.
			Name = name;
			creationTime = ToDateTime(data.ftCreationTimeHigh, data.ftCreationTimeLow);
			lastAccessTime = ToDateTime(data.ftLastAccessTimeHigh, data.ftLastAccessTimeLow);
			lastWriteTime = ToDateTime(data.ftLastWriteTimeHigh, data.ftLastWriteTimeLow);
			Size = JoinHalves(data.nFileSizeHigh, data.nFileSizeLow);
			Attributes = data.dwFileAttributes;
			AlternateName = data.cAlternateFileName;
		}
		static long JoinHalves(uint high, uint low)
		{
			// The high half moves into the top 32 bits and the low half is added; for high 1 and
			// low 5 the result is 4,294,967,301.
			return ((long)high << 32) + low;
		}
		static DateTime ToDateTime(uint high, uint low)
		{
			// FromFileTime reads the value as 100-nanosecond ticks and returns local time; it
			// throws ArgumentOutOfRangeException for a negative or too large value.
			return DateTime.FromFileTime(JoinHalves(high, low));
		}
	}
}
#pragma warning restore 1587
#pragma warning restore 1572
#pragma warning restore 1573
#pragma warning restore 1591
