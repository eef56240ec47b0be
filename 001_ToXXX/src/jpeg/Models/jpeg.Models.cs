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
	/// Read-only snapshot built from a GetterAttr. ToString returns Name so lists display it
	/// directly.
	/// </summary>
	[Serializable]
	public class SerializerOrderModel
	{
		public readonly FileAttributes fieldAttr;
		public readonly DateTime m_HelperAttr;
		public readonly DateTime _StrategyAttr;
		public readonly DateTime queueAttr;
		public readonly long requestAttr;
		public readonly string Name;
		public readonly string m_CallbackAttr;
		public DateTime PushService
		{
			get
			{
				return _StrategyAttr;
			}
		}
		public DateTime ExcludeService
		{
			get
			{
				return m_HelperAttr;
			}
		}
		public DateTime ListService
		{
			get
			{
				return queueAttr;
			}
		}
		public override string ToString()
		{
			return Name;
		}
		internal SerializerOrderModel(string spec, GetterAttr result)
		{
			Name = spec;
			// Each pair is passed high half first, then low half.
			queueAttr = FindService(result.databaseAttr, result.m_SingletonAttr);
			_StrategyAttr = FindService(result.workerAttr, result.m_ProducerAttr);
			m_HelperAttr = FindService(result.tokenAttr, result.m_SetterAttr);
			requestAttr = SetupService(result.m_StatusAttr, result.m_RoleAttr);
			fieldAttr = result._ResolverAttr;
			m_CallbackAttr = result.m_ProccesorAttr;
		}
		/// <summary>
		/// Joins two 32-bit halves into one 64-bit value, for example high 1 and low 5 give
		/// 4294967301. A high half of 0x80000000 or more makes the result negative.
		/// </summary>
		static long SetupService(uint idxident, uint indexOf_pol)
		{
			return ((long)idxident << 32) + indexOf_pol;
		}
		/// <summary>
		/// FromFileTime reads the value as 100-nanosecond ticks since 1601 UTC and returns local
		/// time. A negative value throws ArgumentOutOfRangeException.
		/// </summary>
		static DateTime FindService(uint position_def, uint regoffset)
		{
			return DateTime.FromFileTime(SetupService(position_def, regoffset));
		}
	}
}
#pragma warning restore 1587
#pragma warning restore 1572
#pragma warning restore 1573
#pragma warning restore 1591
