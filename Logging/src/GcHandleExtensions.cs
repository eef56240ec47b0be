/*
 * Allocates normal GCHandles for objects and turns them into pointer-sized values; each allocated
 * handle keeps its object alive until GCHandle.Free is called on it.
 */
using System.Runtime.InteropServices;

namespace Logging
{
  public static class GcHandleExtensions
  {
    public static nint AllocToIntPtr(this object value)
    {
      return GCHandle.Alloc(value).HandleToIntPtr();
    }

    public static GCHandle AllocHandle(this object value)
    {
      return GCHandle.Alloc(value);
    }

    public static nint HandleToIntPtr(this GCHandle handle)
    {
      return GCHandle.ToIntPtr(handle);
    }
  }
}
