using System;
using Android.App;
using Android.Content;
using Android.Runtime;
using Android.Views;
using Android.Views.InputMethods;
using Android.Widget;
using Android.OS;
using System.IO;

namespace FlashLite
{
	[Activity (Label = "Settings")]			
	public class SettingsActivity : Activity {

		private EditText address;
		private EditText title;
		private EditText message;
		private Button save;
		
        /// <summary>
        /// The fields start from the current Settings values, which are either the defaults or what
        /// Activity1 loaded from settings.txt.
        /// </summary>
        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate (bundle);
			SetContentView (Resource.Layout.Settings);
		
			this.address = FindViewById<EditText>(Resource.Id.messageAddressBar);
			this.title = FindViewById<EditText>(Resource.Id.messageTitle);
			this.message = FindViewById<EditText>(Resource.Id.messageText);
			
			this.address.Text = Settings.SendTo;
			this.title.Text = Settings.Title;
			this.message.Text = Settings.Message;
			save = FindViewById<Button>(Resource.Id.saveButton);
			save.Click += new EventHandler(save_Click);
		}
		
		public override bool OnKeyDown(Keycode keyCode, KeyEvent e) {
			if (keyCode == Keycode.Back && e.Action == KeyEventActions.Down) {
				Finish();
			}
			return base.OnKeyDown (keyCode, e);
		}
		
		/// <summary>
		/// The write order must match the read order in Activity1.OnCreate: recipient, subject,
		/// message, one per line, the message last as it may take several. The static Settings are
		/// updated as well, so the change applies without restarting the app.
		/// </summary>
		void save_Click (object sender, EventArgs e)
		{
			Toast.MakeText (this, "Saved", ToastLength.Short).Show();
			StreamWriter writer = new StreamWriter(OpenFileOutput("settings.txt", FileCreationMode.Private));
			writer.WriteLine(address.Text);
			writer.WriteLine(title.Text);
			writer.WriteLine(message.Text);	
			writer.Close();
			Settings.SendTo = address.Text;
			Settings.Title = title.Text;
			Settings.Message = message.Text;
			Finish ();
		}
	}
}
