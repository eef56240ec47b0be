using System.ComponentModel;
using System.Threading;

namespace Logging
{
	/// <summary>
	/// BackgroundWorker which can be terminated in a controlled manner.
	/// </summary>
	public class AbortableWorker : BackgroundWorker
	{
		private Thread workerThread = null;

		protected override void OnDoWork(DoWorkEventArgs e)
		{
			workerThread = Thread.CurrentThread;
			try
			{
				base.OnDoWork(e);
			}
			catch (ThreadAbortException) //when CancelWork aborted the worker thread
			{
				e.Cancel = true;
				Thread.ResetAbort();
			}
			finally
			{
				// The pool thread goes on to other work, which CancelWork must not abort.
				workerThread = null;
			}
		}

		public void CancelWork()
		{
			if (workerThread != null)
			{
				workerThread.Abort();
				workerThread = null;
			}
		}

	}
}
