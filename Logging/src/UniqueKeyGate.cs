using System;
using System.Collections.Generic;
using System.Linq;

namespace Logging
{
	public static class UniqueKeyGate
	{
		static HashSet<string> checkedKeys;

		/// <summary>
		/// true if key was added to the checked set
		/// </summary>
		/// <param name="key"></param>
		/// <returns></returns>
		public static bool TryAddOnce(string key)
		{
			// Keys stay for the lifetime of the process, so each key returns true only once.
			if ((checkedKeys ?? (checkedKeys = new HashSet<string>())).Contains(key))
				return false;

			checkedKeys.Add(key);
			return true;
		}

	}

}
