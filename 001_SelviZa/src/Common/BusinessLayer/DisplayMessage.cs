using Android.App;

namespace SelviZa.Common.BusinessLayer
{
	/// <summary>
	/// Common Class to handle displaying messages
	/// </summary>
	public static class DisplayMessage
	{
		/// <summary>
		/// This is set to true when we are still waiting for an Ok.  This is done
		/// So that a message dialog can be created on a different thread but the original
		/// thread will not continue until the user has answered it.
		/// </summary>
		private static bool waitingForAnswer;
		/// <summary>
		/// Shows a message dialog on the UI thread of the given activity and, when called from another thread, waits until it is answered.
		/// </summary>
		/// <param name="message">message to display</param>
		/// <param name="caption">caption to display</param>
		public static void Show(object parent, string message, string caption)
		{
			// Set before the null check so a call with no parent returns at once instead of
			// waiting.
			waitingForAnswer = true;

			if (parent == null)
			{
				waitingForAnswer = false;
				return;
			}

			((Activity)parent).RunOnUiThread(() =>
			{
				// A finishing activity cannot show a dialog, so the wait is released at once.
				if (parent != null && !((Activity)parent).IsFinishing)
				{
					new AlertDialog.Builder((Activity)parent)
							.SetMessage(message)
							.SetTitle(caption)
							.SetPositiveButton("Ok", (alertDialogSender, alertDialogEventArgs) => { waitingForAnswer = false;})
							.SetCancelable(false)
						.Create().Show();
				}
				else
				{
					waitingForAnswer = false;
				}
			});
			// The calling thread polls every 100 ms until Ok is pressed; on the UI thread there is
			// no wait, since blocking it would keep the dialog from ever appearing.
			while (waitingForAnswer && Android.OS.Looper.MyLooper() != Android.OS.Looper.MainLooper)
			{
				System.Threading.Thread.Sleep(100);
			}
		}

	}
}
