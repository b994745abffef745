/*
 * Shows a fixed-size dialog over the running Excel application that reports registration state
 * from a key=value settings file in the application base directory and lets the user accept an
 * agreement, enter a code, key or account, or renew. The constructor keeps the caller's lines and
 * looks for a stored id among them. OnShown then calls RefreshStatus, which reads the file, fills
 * the fields and removes the tab pages that do not apply. Each submit handler replaces the entry
 * list, writes the entered values through SaveSetting and sets DialogResult to OK, and the caller
 * reads the new list through GetFunction.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace PririTia
{
	internal class ImportDialog : Form
	{
		internal object app;
		ConfigParser config;
		/// <summary>
		/// Starts as the caller's list, which may be null. Each submit handler swaps in a freshly
		/// built list, and GetFunction returns whichever list is current.
		/// </summary>
		List<string> entries;

		/// <summary>
		/// Filled from either of two keys in the settings file, so the last one read wins. When it
		/// stays null or empty, RefreshStatus treats the user as unregistered.
		/// </summary>
		string registeredKey;
		/// <summary>
		/// Text that follows the prefix in the last caller line carrying that prefix. It is only
		/// meaningful while hasStoredId is true.
		/// </summary>
		string storedId;
		bool hasStoredId = false;
		/// <summary>
		/// Goes between the base directory and the settings file name in both RefreshStatus and
		/// SaveSetting, so both methods build the same path.
		/// </summary>
		string separator;

		System.ComponentModel.IContainer components = null;
		TabPage mainPage;
		TabControl outerTabs;
		Label headerLabel;
		Panel bannerPanel;
		Label bannerTextLabel;
		Label bannerTitleLabel;
		TabControl tabs;
		TabPage activatePage;
		TextBox activateKeyTextBox;
		Label activateKeyLabel;
		Label activateKeyHeading;
		Label activateCodeHeading;
		TextBox activateCodeTextBox;
		Label activateCodeLabel;
		TabPage accountPage;
		TextBox accountTextBox;
		Label accountKeyLabel;
		Label accountHeading;
		TextBox accountKeyTextBox;
		TabPage agreementPage;
		Label activateNote;
		Label accountLabel;

		Label accountNote;
		Button agreeButton;
		RichTextBox agreementTextBox;
		Button activateKeyButton;
		Button copyButton;
		Button activateCodeButton;
		Button accountCancelButton;
		Button accountButton;
		Button declineButton;
		TabPage supportPage;
		LinkLabel supportLink;
		Label supportNote;
		TabPage statusPage;
		Label statusTitleLabel;
		Label statusIntroLabel;

		TextBox statusTextBox;
		TabPage renewPage;
		Label renewTitleLabel;
		Button reuseButton;
		Label renewLabel;
		Label renewNote;
		TextBox renewTextBox;
		Label renewKeyLabel;
		Label reuseLabel;
		Button renewButton;
		TextBox statusNoticeTextBox;
		Label renewWarningLabel;
		Button renewCancelButton;
		Label accountWarningLabel;
		Button okButton;

		/// <summary>
		/// Must be built on the UI thread, because it creates controls and reads the Excel
		/// application object. The tab layout is decided later, when the dialog is shown.
		/// </summary>
		internal ImportDialog(ConfigParser parser, List<string> lines)
		{
			app = (Microsoft.Office.Interop.Excel.Application) ExcelDna.Integration.ExcelDnaUtil.Application;
			separator = (string) Runtime2.RuntimeNames.eHJNYN113(11078);
			InitializeComponent();

			this.Height = (449);
			config = parser;
			entries = lines;
			statusTitleLabel.Text = AnalyticsPanel.Messages[1515] + (string) config.CookieValue;

			// The prefix match ignores case and later matches overwrite earlier ones. For example,
			// a line made of the prefix plus "42" gives a storedId of "42".
			if (lines != null)
			{
				foreach (String m in entries)
				{
					if (m.StartsWith(AnalyticsPanel.Messages[1516], StringComparison.OrdinalIgnoreCase))
						{hasStoredId = true; storedId = m.Substring(AnalyticsPanel.Messages[1516].Length);}
				}
			}
		}

		/// <summary>
		/// By the time this runs, InitializeComponent has added all six inner pages, and
		/// RefreshStatus removes the ones that do not apply.
		/// </summary>
		private void OnShown(Object sender, EventArgs e)
		{
			RefreshStatus();
		}

		internal List<string> GetFunction()
		{
			return entries;
		}

		/// <summary>
		/// Reads the settings file line by line, then picks the visible tabs and the selected tab
		/// from three values: agreement, subscription and registeredKey. Last it writes the status
		/// text.
		/// </summary>
		private void RefreshStatus()
		{
			String baseDirectory = AppDomain.CurrentDomain.BaseDirectory;
			String settingsPath = baseDirectory + separator + AnalyticsPanel.Messages[326];
			String agreement = null;
			String subscription = null;
			String expiry = null;
			statusTextBox.Text = AnalyticsPanel.Messages[61];
			List<String> extras = new List<string>();

			if (File.Exists(settingsPath))
			{
				StreamReader reader = new StreamReader(settingsPath);
				String line;
				while ((line = reader.ReadLine()) != null)
				{
					// Lines without '=' are skipped, so blank or comment lines never raise an
					// error.
					if (line.IndexOf('=') < 0)
						continue;

					// The split is at the first '=', so values may contain '='. For example,
					// "a=b=c" gives the key "a" and the value "b=c".
					int split = line.IndexOf('=');
					String key = line.Substring(0, split);
					String value = line.Substring(split + 1);

					if (key == AnalyticsPanel.Messages[1517])
					{
						agreement = value;
					}
					else if (key == AnalyticsPanel.Messages[329])
					{
						subscription = value;
						renewWarningLabel.Visible = true;
					}
					else if (key == AnalyticsPanel.Messages[340])
					{
						expiry = value;
					}
					else if (key == AnalyticsPanel.Messages[350])
					{
						activateCodeTextBox.Text = value;
					}
					else if (key == AnalyticsPanel.Messages[348])
					{
						activateKeyTextBox.Text = value;
						registeredKey = value;
					}
					else if (key == AnalyticsPanel.Messages[341])
					{
						accountTextBox.Text = value;
						registeredKey = value;
						accountWarningLabel.Visible = true;
					}
					else if (key == AnalyticsPanel.Messages[349])
					{
						accountKeyTextBox.Text = value;
					}
					else if (key.EndsWith(AnalyticsPanel.Messages[340]))
					{
						extras.Add(value + AnalyticsPanel.Messages[0] + key.Substring(0, key.Length - 6) + AnalyticsPanel.Messages[1518]);
					}
					else if (hasStoredId)
					{
						if (key == storedId + AnalyticsPanel.Messages[341])
						{
							renewTextBox.Text = value;
							accountButton.Enabled = false;
						}
						else if (key == storedId + AnalyticsPanel.Messages[329])
						{
							renewWarningLabel.Visible = true;
						}
					}
				}
				reader.Close();
			}

			// With no accepted agreement, only the agreement, support and status pages stay.
			if (String.IsNullOrEmpty(agreement))
			{
				tabs.TabPages.Remove(renewPage);
				tabs.TabPages.Remove(activatePage);
				tabs.TabPages.Remove(accountPage);
			}
			else
			{
				statusTextBox.Text = statusTextBox.Text + AnalyticsPanel.Messages[1519] + agreement + Environment.NewLine;
				agreeButton.Visible = false;
				declineButton.Visible = false;

				if (!String.IsNullOrEmpty(subscription))
				{
					// With an active subscription and a stored id, only the renewal and status
					// pages stay, and renewal is selected.
					if (hasStoredId)
					{
						renewTitleLabel.Text = AnalyticsPanel.Messages[1520] + storedId;
						tabs.TabPages.Remove(activatePage);
						tabs.TabPages.Remove(accountPage);
						tabs.TabPages.Remove(agreementPage);
						tabs.TabPages.Remove(supportPage);
						tabs.SelectedTab = renewPage;
					}
					else
					{
						tabs.TabPages.Remove(activatePage);
						tabs.TabPages.Remove(renewPage);
						tabs.SelectedTab = statusPage;
					}
				}
				else if (String.IsNullOrEmpty(registeredKey))
				{
					tabs.TabPages.Remove(renewPage);
					tabs.SelectedTab = activatePage;
					// Focus goes to the key box once a code is already saved, and to the code box
					// otherwise.
					if (activateCodeTextBox.Text.Length > 0)
						activateKeyTextBox.Select();
					else
						activateCodeTextBox.Select();
				}
				else
				{
					tabs.TabPages.Remove(renewPage);
					tabs.SelectedTab = accountPage;
				}
			}

			if (String.IsNullOrEmpty(registeredKey))
				statusTextBox.Text = statusTextBox.Text + AnalyticsPanel.Messages[1522] + Environment.NewLine;
			else
				statusTextBox.Text = statusTextBox.Text + AnalyticsPanel.Messages[1521] + registeredKey + Environment.NewLine;

			if (String.IsNullOrEmpty(subscription))
				statusTextBox.Text = statusTextBox.Text + AnalyticsPanel.Messages[1524];
			else
				statusTextBox.Text = statusTextBox.Text + AnalyticsPanel.Messages[1523];

			if (!String.IsNullOrEmpty(expiry))
				statusTextBox.Text = statusTextBox.Text + AnalyticsPanel.Messages[1525] + expiry + Environment.NewLine;

			// Sorting with the default string comparer keeps the extra lines in the same order
			// whatever their order in the file.
			extras.Sort();
			foreach (String extra in extras)
			{
				statusTextBox.Text = statusTextBox.Text + Environment.NewLine + extra;
			}
		}

		private void CopyAgreement(Object sender, EventArgs e)
		{
			String text = agreementTextBox.Text;
			Clipboard.SetDataObject(text);
		}

		private void CloseDialog(Object sender, EventArgs e)
		{
			Close();
		}

		private void SupportLinkClicked(Object sender, LinkLabelLinkClickedEventArgs e)
		{
			ExportRequest request = new ExportRequest(AnalyticsPanel.Messages[1526], registeredKey);
			request.Show();
		}

		/// <summary>
		/// Records the acceptance with a timestamp. It then removes the agreement and support pages
		/// and adds them back after the activate and account pages, so that all remaining pages
		/// follow status in a fixed order. RefreshStatus then removes and selects pages from the
		/// updated file.
		/// </summary>
		private void AcceptAgreement(Object sender, EventArgs e)
		{
			SaveSetting(AnalyticsPanel.Messages[1517], AnalyticsPanel.Messages[1527] + DateTime.Now.ToString());
			tabs.TabPages.Remove(agreementPage);
			tabs.TabPages.Remove(supportPage);
			tabs.TabPages.Add(activatePage);
			tabs.TabPages.Add(accountPage);
			tabs.TabPages.Add(agreementPage);
			tabs.TabPages.Add(supportPage);
			RefreshStatus();
		}

		/// <summary>
		/// Inputs of three characters or fewer are ignored. The check uses the untrimmed length,
		/// while the saved value is trimmed.
		/// </summary>
		private void SubmitActivationCode(Object sender, EventArgs e)
		{
			if (activateCodeTextBox.Text.Length <= 3)
				return;

			entries = new List<string>();
			entries.Add(AnalyticsPanel.Messages[1528]);
			entries.Add(AnalyticsPanel.Messages[1529] + activateCodeTextBox.Text.Trim());
			entries.Add(AnalyticsPanel.Messages[1530]);
			SaveSetting(AnalyticsPanel.Messages[350], activateCodeTextBox.Text.Trim());
			// Setting DialogResult closes a modal dialog, and the caller can then read the new
			// list.
			DialogResult = DialogResult.OK;
		}

		private void SubmitActivationKey(Object sender, EventArgs e)
		{
			if (activateKeyTextBox.Text.Length <= 3)
				return;

			entries = new List<string>();
			entries.Add(AnalyticsPanel.Messages[1528]);
			entries.Add(AnalyticsPanel.Messages[1531] + activateKeyTextBox.Text.Trim());
			entries.Add(AnalyticsPanel.Messages[1530]);
			SaveSetting(AnalyticsPanel.Messages[348], activateKeyTextBox.Text.Trim());
			DialogResult = DialogResult.OK;
		}

		/// <summary>
		/// Saving the account key removes any stored key line, and saving the second value removes
		/// any stored code line, as SaveSetting does.
		/// </summary>
		private void SubmitAccount(Object sender, EventArgs e)
		{
			if (accountTextBox.Text.Length <= 3)
				return;

			entries = new List<string>();
			entries.Add(AnalyticsPanel.Messages[1528]);
			entries.Add(AnalyticsPanel.Messages[1532] + accountTextBox.Text.Trim());
			entries.Add(AnalyticsPanel.Messages[1533] + accountKeyTextBox.Text.Trim());
			entries.Add(AnalyticsPanel.Messages[1530]);
			SaveSetting(AnalyticsPanel.Messages[341], accountTextBox.Text.Trim());
			SaveSetting(AnalyticsPanel.Messages[349], accountKeyTextBox.Text.Trim());
			DialogResult = DialogResult.OK;
		}

		/// <summary>
		/// The default button follows the box that was edited last, so Enter submits that section.
		/// </summary>
		private void ActivationCodeChanged(object sender, System.EventArgs e)
		{
			AcceptButton = activateCodeButton;
		}

		private void ActivationKeyChanged(object sender, System.EventArgs e)
		{
			AcceptButton = activateKeyButton;
		}

		private void AccountChanged(object sender, System.EventArgs e)
		{
			AcceptButton = accountButton;
		}

		/// <summary>
		/// Replaces the line that starts with key plus separator, dropping the paired lines
		/// described in the branches below. The rewritten list is written back only when the key
		/// was found. Otherwise the new pair is appended, and AppendAllText creates the file if it
		/// does not exist.
		/// </summary>
		private void SaveSetting(String key, String value)
		{
			String baseDirectory = AppDomain.CurrentDomain.BaseDirectory;
			String settingsPath = baseDirectory + separator + AnalyticsPanel.Messages[326];
			bool found = false;

			if (File.Exists(settingsPath))
			{
				List<String> lines = new List<String>();
				String[] existing = File.ReadAllLines(settingsPath);

				for (int i = 0; i < existing.Length; i++)
				{
					if (existing[i].StartsWith(key + AnalyticsPanel.Messages[157]))
					{
						found = true;
						lines.Add(key + AnalyticsPanel.Messages[157] + value);
						continue;
					}
					if (key == AnalyticsPanel.Messages[341] && existing[i].StartsWith(AnalyticsPanel.Messages[348]))
						continue;
					if (key == AnalyticsPanel.Messages[349] && existing[i].StartsWith(AnalyticsPanel.Messages[350]))
						continue;
					lines.Add(existing[i]);
				}

				if (found)
				{
					File.WriteAllLines(settingsPath, lines);
				}
			}

			if (!found)
			{
				File.AppendAllText(settingsPath, key + AnalyticsPanel.Messages[157] + value + Environment.NewLine);
			}
		}

		/// <summary>
		/// Submits the registered key and stored id without a length check, and does not write to
		/// the settings file.
		/// </summary>
		private void ReuseKey(Object sender, EventArgs e)
		{
			entries = new List<string>();
			entries.Add(AnalyticsPanel.Messages[1528]);
			entries.Add(AnalyticsPanel.Messages[1532] + registeredKey);
			entries.Add(AnalyticsPanel.Messages[1516] + storedId);
			DialogResult = DialogResult.OK;
		}

		/// <summary>
		/// Saves nothing itself. The new key and the stored id are passed back to the caller only
		/// through the entry list.
		/// </summary>
		private void SubmitRenewal(Object sender, EventArgs e)
		{
			if (renewTextBox.Text.Length <= 3)
				return;

			entries = new List<string>();
			entries.Add(AnalyticsPanel.Messages[1528]);
			entries.Add(AnalyticsPanel.Messages[1532] + renewTextBox.Text.Trim());
			entries.Add(AnalyticsPanel.Messages[1516] + storedId);
			DialogResult = DialogResult.OK;
		}

		private void OkClicked(Object sender, EventArgs e)
		{
			DialogResult = DialogResult.OK;
		}

		/// <summary>
		/// Disposes the designer container when the dialog is disposed explicitly, then lets the
		/// base Form release its controls.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Builds every control, with all six inner pages inside one tab control, which in turn
		/// sits on a single bottom-aligned outer page. Layout is suspended until all properties are
		/// set, and the Shown handler is wired last.
		/// </summary>
		private void InitializeComponent()
		{
			var resources = new System.ComponentModel.ComponentResourceManager(typeof(ImportDialog));
			this.mainPage = new TabPage();
			this.tabs = new TabControl();
			this.activatePage = new TabPage();
			this.activateKeyButton = new Button();
			this.activateCodeButton = new Button();
			this.activateKeyHeading = new Label();
			this.activateNote = new Label();
			this.activateKeyTextBox = new TextBox();
			this.activateKeyLabel = new Label();
			this.activateCodeHeading = new Label();
			this.activateCodeTextBox = new TextBox();
			this.activateCodeLabel = new Label();
			this.accountPage = new TabPage();
			this.accountWarningLabel = new Label();
			this.accountCancelButton = new Button();
			this.accountButton = new Button();
			this.accountLabel = new Label();
			this.accountNote = new Label();
			this.accountTextBox = new TextBox();
			this.accountKeyLabel = new Label();
			this.accountHeading = new Label();
			this.accountKeyTextBox = new TextBox();
			this.agreementPage = new TabPage();
			this.copyButton = new Button();
			this.agreeButton = new Button();
			this.declineButton = new Button();
			this.agreementTextBox = new RichTextBox();
			this.supportPage = new TabPage();
			this.supportLink = new LinkLabel();
			this.supportNote = new Label();
			this.statusPage = new TabPage();
			this.okButton = new Button();
			this.statusNoticeTextBox = new TextBox();
			this.statusTextBox = new TextBox();
			this.statusIntroLabel = new Label();
			this.statusTitleLabel = new Label();
			this.renewPage = new TabPage();
			this.renewCancelButton = new Button();
			this.renewWarningLabel = new Label();
			this.renewTitleLabel = new Label();
			this.renewButton = new Button();
			this.reuseButton = new Button();
			this.renewLabel = new Label();
			this.renewNote = new Label();
			this.renewTextBox = new TextBox();
			this.renewKeyLabel = new Label();
			this.reuseLabel = new Label();
			this.headerLabel = new Label();
			this.bannerPanel = new Panel();
			this.bannerTextLabel = new Label();
			this.bannerTitleLabel = new Label();
			this.outerTabs = new TabControl();
			this.mainPage.SuspendLayout();
			this.tabs.SuspendLayout();
			this.activatePage.SuspendLayout();
			this.accountPage.SuspendLayout();
			this.agreementPage.SuspendLayout();
			this.supportPage.SuspendLayout();
			this.statusPage.SuspendLayout();
			this.renewPage.SuspendLayout();
			this.bannerPanel.SuspendLayout();
			this.outerTabs.SuspendLayout();
			this.SuspendLayout();

			this.mainPage.Controls.Add(this.tabs);
			this.mainPage.Controls.Add(this.headerLabel);
			this.mainPage.Controls.Add(this.bannerPanel);
			this.mainPage.ForeColor = Color.Black;
			this.mainPage.Location = new Point(4, 4);
			this.mainPage.Name = AnalyticsPanel.Messages[733];
			this.mainPage.Padding = new Padding(3);
			this.mainPage.Size = new Size(576, 416);
			this.mainPage.TabIndex = 99;
			this.mainPage.Text = AnalyticsPanel.Messages[733];

			this.tabs.Controls.Add(this.activatePage);
			this.tabs.Controls.Add(this.accountPage);
			this.tabs.Controls.Add(this.agreementPage);
			this.tabs.Controls.Add(this.supportPage);
			this.tabs.Controls.Add(this.statusPage);
			this.tabs.Controls.Add(this.renewPage);
			this.tabs.Location = new Point(23, 117);
			this.tabs.Name = AnalyticsPanel.Messages[770];
			this.tabs.SelectedIndex = 0;
			this.tabs.Size = new Size(532, 276);
			this.tabs.TabIndex = 105;

			this.activatePage.Controls.Add(this.activateKeyButton);
			this.activatePage.Controls.Add(this.activateCodeButton);
			this.activatePage.Controls.Add(this.activateKeyHeading);
			this.activatePage.Controls.Add(this.activateNote);
			this.activatePage.Controls.Add(this.activateKeyTextBox);
			this.activatePage.Controls.Add(this.activateKeyLabel);
			this.activatePage.Controls.Add(this.activateCodeHeading);
			this.activatePage.Controls.Add(this.activateCodeTextBox);
			this.activatePage.Controls.Add(this.activateCodeLabel);
			this.activatePage.Location = new Point(4, 24);
			this.activatePage.Name = AnalyticsPanel.Messages[1534];
			this.activatePage.Padding = new Padding(3);
			this.activatePage.Size = new Size(524, 248);
			this.activatePage.TabIndex = 0;
			this.activatePage.Text = AnalyticsPanel.Messages[1535];

			this.activateKeyButton.Font = new Font(AnalyticsPanel.Messages[456], 9.75f, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
			this.activateKeyButton.ForeColor = Color.Black;
			this.activateKeyButton.Location = new Point(401, 183);
			this.activateKeyButton.Name = AnalyticsPanel.Messages[931];
			this.activateKeyButton.Size = new Size(75, 23);
			this.activateKeyButton.TabIndex = 134;
			this.activateKeyButton.Tag = AnalyticsPanel.Messages[1536];
			this.activateKeyButton.Text = AnalyticsPanel.Messages[1536];
			this.activateKeyButton.UseVisualStyleBackColor = true;
			this.activateKeyButton.Click += new EventHandler(this.SubmitActivationKey);

			this.activateCodeButton.Font = new Font(AnalyticsPanel.Messages[456], 9.75f, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
			this.activateCodeButton.ForeColor = Color.Black;
			this.activateCodeButton.Location = new Point(401, 66);
			this.activateCodeButton.Name = AnalyticsPanel.Messages[718];
			this.activateCodeButton.Size = new Size(75, 23);
			this.activateCodeButton.TabIndex = 133;
			this.activateCodeButton.Tag = AnalyticsPanel.Messages[1536];
			this.activateCodeButton.Text = AnalyticsPanel.Messages[1536];
			this.activateCodeButton.UseVisualStyleBackColor = true;
			this.activateCodeButton.Click += new EventHandler(this.SubmitActivationCode);

			this.activateKeyHeading.AutoSize = true;
			this.activateKeyHeading.Font = new Font(AnalyticsPanel.Messages[456], 9.75f, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
			this.activateKeyHeading.ForeColor = Color.Black;
			this.activateKeyHeading.Location = new Point(40, 153);
			this.activateKeyHeading.Name = AnalyticsPanel.Messages[795];
			this.activateKeyHeading.Size = new Size(313, 16);
			this.activateKeyHeading.TabIndex = 129;
			this.activateKeyHeading.Text = AnalyticsPanel.Messages[1537];

			this.activateNote.BackColor = Color.Transparent;
			this.activateNote.Font = new Font(AnalyticsPanel.Messages[456], 9f, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
			this.activateNote.ForeColor = Color.ForestGreen;
			this.activateNote.Location = new Point(59, 97);
			this.activateNote.Margin = new Padding(20, 10, 20, 0);
			this.activateNote.Name = AnalyticsPanel.Messages[743];
			this.activateNote.Size = new Size(336, 56);
			this.activateNote.TabIndex = 132;
			this.activateNote.Text = AnalyticsPanel.Messages[1538] + AnalyticsPanel.Messages[1539] + AnalyticsPanel.Messages[1540];

			this.activateKeyTextBox.Location = new Point(110, 183);
			this.activateKeyTextBox.Name = AnalyticsPanel.Messages[981];
			this.activateKeyTextBox.Size = new Size(285, 21);
			this.activateKeyTextBox.TabIndex = 131;
			this.activateKeyTextBox.TextChanged += new EventHandler(this.ActivationKeyChanged);

			this.activateKeyLabel.AutoSize = true;
			this.activateKeyLabel.Font = new Font(AnalyticsPanel.Messages[456], 9.75f, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
			this.activateKeyLabel.ForeColor = Color.Black;
			this.activateKeyLabel.Location = new Point(59, 186);
			this.activateKeyLabel.Name = AnalyticsPanel.Messages[779];
			this.activateKeyLabel.Size = new Size(34, 16);
			this.activateKeyLabel.TabIndex = 130;
			this.activateKeyLabel.Text = AnalyticsPanel.Messages[1541];

			this.activateCodeHeading.AutoSize = true;
			this.activateCodeHeading.Font = new Font(AnalyticsPanel.Messages[456], 9.75f, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
			this.activateCodeHeading.ForeColor = Color.Black;
			this.activateCodeHeading.Location = new Point(40, 37);
			this.activateCodeHeading.Name = AnalyticsPanel.Messages[713];
			this.activateCodeHeading.Size = new Size(243, 16);
			this.activateCodeHeading.TabIndex = 119;
			this.activateCodeHeading.Text = AnalyticsPanel.Messages[1542];

			this.activateCodeTextBox.Location = new Point(110, 68);
			this.activateCodeTextBox.Name = AnalyticsPanel.Messages[710];
			this.activateCodeTextBox.Size = new Size(285, 21);
			this.activateCodeTextBox.TabIndex = 0;
			this.activateCodeTextBox.TextChanged += new EventHandler(this.ActivationCodeChanged);

			this.activateCodeLabel.AutoSize = true;
			this.activateCodeLabel.Font = new Font(AnalyticsPanel.Messages[456], 9.75f, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
			this.activateCodeLabel.ForeColor = Color.Black;
			this.activateCodeLabel.Location = new Point(59, 71);
			this.activateCodeLabel.Name = AnalyticsPanel.Messages[711];
			this.activateCodeLabel.Size = new Size(45, 16);
			this.activateCodeLabel.TabIndex = 115;
			this.activateCodeLabel.Text = AnalyticsPanel.Messages[1543];

			this.accountPage.Controls.Add(this.accountWarningLabel);
			this.accountPage.Controls.Add(this.accountCancelButton);
			this.accountPage.Controls.Add(this.accountButton);
			this.accountPage.Controls.Add(this.accountLabel);
			this.accountPage.Controls.Add(this.accountNote);
			this.accountPage.Controls.Add(this.accountTextBox);
			this.accountPage.Controls.Add(this.accountKeyLabel);
			this.accountPage.Controls.Add(this.accountHeading);
			this.accountPage.Controls.Add(this.accountKeyTextBox);
			this.accountPage.Location = new Point(4, 24);
			this.accountPage.Name = AnalyticsPanel.Messages[1544];
			this.accountPage.Padding = new Padding(3);
			this.accountPage.Size = new Size(524, 248);
			this.accountPage.TabIndex = 1;
			this.accountPage.Text = AnalyticsPanel.Messages[329];

			this.accountWarningLabel.AutoSize = true;
			this.accountWarningLabel.BackColor = Color.Transparent;
			this.accountWarningLabel.Font = new Font(AnalyticsPanel.Messages[456], 9.75f, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
			this.accountWarningLabel.ForeColor = Color.OrangeRed;
			this.accountWarningLabel.Location = new Point(23, 222);
			this.accountWarningLabel.Margin = new Padding(20, 10, 20, 0);
			this.accountWarningLabel.Name = AnalyticsPanel.Messages[1545];
			this.accountWarningLabel.Size = new Size(329, 16);
			this.accountWarningLabel.TabIndex = 147;
			this.accountWarningLabel.Text = AnalyticsPanel.Messages[1546];
			this.accountWarningLabel.Visible = false;

			this.accountCancelButton.DialogResult = DialogResult.Cancel;
			this.accountCancelButton.Font = new Font(AnalyticsPanel.Messages[456], 9.75f, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
			this.accountCancelButton.ForeColor = Color.Black;
			this.accountCancelButton.Location = new Point(443, 219);
			this.accountCancelButton.Name = AnalyticsPanel.Messages[788];
			this.accountCancelButton.Size = new Size(75, 23);
			this.accountCancelButton.TabIndex = 143;
			this.accountCancelButton.Tag = AnalyticsPanel.Messages[709];
			this.accountCancelButton.Text = AnalyticsPanel.Messages[709];
			this.accountCancelButton.UseVisualStyleBackColor = true;
			this.accountCancelButton.Click += new EventHandler(this.CloseDialog);

			this.accountButton.Font = new Font(AnalyticsPanel.Messages[456], 9.75f, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
			this.accountButton.ForeColor = Color.Black;
			this.accountButton.Location = new Point(362, 219);
			this.accountButton.Name = AnalyticsPanel.Messages[996];
			this.accountButton.Size = new Size(75, 23);
			this.accountButton.TabIndex = 142;
			this.accountButton.Tag = AnalyticsPanel.Messages[1536];
			this.accountButton.Text = AnalyticsPanel.Messages[1536];
			this.accountButton.UseVisualStyleBackColor = true;
			this.accountButton.Click += new EventHandler(this.SubmitAccount);

			this.accountLabel.AutoSize = true;
			this.accountLabel.Font = new Font(AnalyticsPanel.Messages[456], 9.75f, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
			this.accountLabel.ForeColor = Color.Black;
			this.accountLabel.Location = new Point(104, 117);
			this.accountLabel.Name = AnalyticsPanel.Messages[784];
			this.accountLabel.Size = new Size(45, 16);
			this.accountLabel.TabIndex = 141;
			this.accountLabel.Text = AnalyticsPanel.Messages[1543];

			this.accountNote.BackColor = Color.Transparent;
			this.accountNote.Font = new Font(AnalyticsPanel.Messages[456], 9f, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
			this.accountNote.ForeColor = Color.ForestGreen;
			this.accountNote.Location = new Point(20, 16);
			this.accountNote.Margin = new Padding(20, 10, 20, 0);
			this.accountNote.Name = AnalyticsPanel.Messages[799];
			this.accountNote.Size = new Size(484, 38);
			this.accountNote.TabIndex = 140;
			this.accountNote.Text = AnalyticsPanel.Messages[1547] + AnalyticsPanel.Messages[1548] + AnalyticsPanel.Messages[1549];

			this.accountTextBox.Location = new Point(155, 73);
			this.accountTextBox.Name = AnalyticsPanel.Messages[807];
			this.accountTextBox.Size = new Size(296, 21);
			this.accountTextBox.TabIndex = 139;
			this.accountTextBox.TextChanged += new EventHandler(this.AccountChanged);

			this.accountKeyLabel.AutoSize = true;
			this.accountKeyLabel.Font = new Font(AnalyticsPanel.Messages[456], 9.75f, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
			this.accountKeyLabel.ForeColor = Color.Black;
			this.accountKeyLabel.Location = new Point(65, 76);
			this.accountKeyLabel.Name = AnalyticsPanel.Messages[774];
			this.accountKeyLabel.Size = new Size(84, 16);
			this.accountKeyLabel.TabIndex = 138;
			this.accountKeyLabel.Text = AnalyticsPanel.Messages[1550];

			this.accountHeading.AutoSize = true;
			this.accountHeading.Font = new Font(AnalyticsPanel.Messages[456], 9.75f, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
			this.accountHeading.ForeColor = Color.Black;
			this.accountHeading.Location = new Point(76, 38);
			this.accountHeading.Name = AnalyticsPanel.Messages[782];
			this.accountHeading.Size = new Size(243, 16);
			this.accountHeading.TabIndex = 134;
			this.accountHeading.Text = AnalyticsPanel.Messages[1542];

			this.accountKeyTextBox.Location = new Point(155, 117);
			this.accountKeyTextBox.Name = AnalyticsPanel.Messages[970];
			this.accountKeyTextBox.Size = new Size(296, 21);
			this.accountKeyTextBox.TabIndex = 133;

			this.agreementPage.AutoScroll = true;
			this.agreementPage.Controls.Add(this.copyButton);
			this.agreementPage.Controls.Add(this.agreeButton);
			this.agreementPage.Controls.Add(this.declineButton);
			this.agreementPage.Controls.Add(this.agreementTextBox);
			this.agreementPage.Location = new Point(4, 22);
			this.agreementPage.Name = AnalyticsPanel.Messages[1551];
			this.agreementPage.Padding = new Padding(3);
			this.agreementPage.Size = new Size(524, 250);
			this.agreementPage.TabIndex = 2;
			this.agreementPage.Text = AnalyticsPanel.Messages[1552];

			this.copyButton.Font = new Font(AnalyticsPanel.Messages[456], 9.75f, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
			this.copyButton.ForeColor = Color.Black;
			this.copyButton.Location = new Point(6, 219);
			this.copyButton.Name = AnalyticsPanel.Messages[995];
			this.copyButton.Size = new Size(75, 23);
			this.copyButton.TabIndex = 2;
			this.copyButton.Tag = AnalyticsPanel.Messages[1553];
			this.copyButton.Text = AnalyticsPanel.Messages[1554];
			this.copyButton.UseVisualStyleBackColor = true;
			this.copyButton.Click += new EventHandler(this.CopyAgreement);

			this.agreeButton.Font = new Font(AnalyticsPanel.Messages[456], 9.75f, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
			this.agreeButton.ForeColor = Color.Black;
			this.agreeButton.Location = new Point(362, 219);
			this.agreeButton.Name = AnalyticsPanel.Messages[719];
			this.agreeButton.Size = new Size(75, 23);
			this.agreeButton.TabIndex = 1;
			this.agreeButton.Tag = AnalyticsPanel.Messages[1553];
			this.agreeButton.Text = AnalyticsPanel.Messages[1553];
			this.agreeButton.UseVisualStyleBackColor = true;
			this.agreeButton.Click += new EventHandler(this.AcceptAgreement);

			this.declineButton.DialogResult = DialogResult.Cancel;
			this.declineButton.Font = new Font(AnalyticsPanel.Messages[456], 9.75f, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
			this.declineButton.ForeColor = Color.Black;
			this.declineButton.Location = new Point(443, 219);
			this.declineButton.Name = AnalyticsPanel.Messages[927];
			this.declineButton.Size = new Size(75, 23);
			this.declineButton.TabIndex = 1;
			this.declineButton.Tag = AnalyticsPanel.Messages[709];
			this.declineButton.Text = AnalyticsPanel.Messages[709];
			this.declineButton.UseVisualStyleBackColor = true;
			this.declineButton.Click += new EventHandler(this.CloseDialog);

			this.agreementTextBox.BackColor = Color.White;
			this.agreementTextBox.Dock = DockStyle.Top;
			this.agreementTextBox.Location = new Point(3, 3);
			this.agreementTextBox.Name = AnalyticsPanel.Messages[1555];
			this.agreementTextBox.ReadOnly = true;
			this.agreementTextBox.Size = new Size(518, 212);
			this.agreementTextBox.TabIndex = 0;
			this.agreementTextBox.Text = resources.GetString(AnalyticsPanel.Messages[1556]);

			this.supportPage.BackColor = Color.White;
			this.supportPage.Controls.Add(this.supportLink);
			this.supportPage.Controls.Add(this.supportNote);
			this.supportPage.Location = new Point(4, 22);
			this.supportPage.Name = AnalyticsPanel.Messages[1557];
			this.supportPage.Padding = new Padding(3);
			this.supportPage.Size = new Size(524, 250);
			this.supportPage.TabIndex = 3;
			this.supportPage.Text = AnalyticsPanel.Messages[1558];

			this.supportLink.AutoSize = true;
			this.supportLink.Location = new Point(180, 114);
			this.supportLink.Name = AnalyticsPanel.Messages[1559];
			this.supportLink.Size = new Size(165, 15);
			this.supportLink.TabIndex = 1;
			this.supportLink.TabStop = true;
			this.supportLink.Text = AnalyticsPanel.Messages[450];
			this.supportLink.LinkClicked += new LinkLabelLinkClickedEventHandler(this.SupportLinkClicked);

			this.supportNote.Font = new Font(AnalyticsPanel.Messages[456], 9.75f, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
			this.supportNote.ForeColor = Color.ForestGreen;
			this.supportNote.Location = new Point(55, 48);
			this.supportNote.Name = AnalyticsPanel.Messages[801];
			this.supportNote.Size = new Size(425, 66);
			this.supportNote.TabIndex = 0;
			this.supportNote.Text = AnalyticsPanel.Messages[1560] + AnalyticsPanel.Messages[1561] + AnalyticsPanel.Messages[1562];

			this.statusPage.BackColor = Color.White;
			this.statusPage.Controls.Add(this.okButton);
			this.statusPage.Controls.Add(this.statusNoticeTextBox);
			this.statusPage.Controls.Add(this.statusTextBox);
			this.statusPage.Controls.Add(this.statusIntroLabel);
			this.statusPage.Controls.Add(this.statusTitleLabel);
			this.statusPage.Location = new Point(4, 22);
			this.statusPage.Name = AnalyticsPanel.Messages[1563];
			this.statusPage.Padding = new Padding(3);
			this.statusPage.Size = new Size(524, 250);
			this.statusPage.TabIndex = 4;
			this.statusPage.Text = AnalyticsPanel.Messages[1564];

			this.okButton.DialogResult = DialogResult.OK;
			this.okButton.Font = new Font(AnalyticsPanel.Messages[456], 9.75f, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
			this.okButton.ForeColor = Color.Black;
			this.okButton.Location = new Point(443, 219);
			this.okButton.Name = AnalyticsPanel.Messages[1357];
			this.okButton.Size = new Size(75, 23);
			this.okButton.TabIndex = 144;
			this.okButton.Tag = AnalyticsPanel.Messages[1565];
			this.okButton.Text = AnalyticsPanel.Messages[1565];
			this.okButton.UseVisualStyleBackColor = true;
			this.okButton.Click += new EventHandler(this.OkClicked);

			this.statusNoticeTextBox.BackColor = Color.White;
			this.statusNoticeTextBox.BorderStyle = BorderStyle.None;
			this.statusNoticeTextBox.ForeColor = Color.OrangeRed;
			this.statusNoticeTextBox.Location = new Point(241, 35);
			this.statusNoticeTextBox.Multiline = true;
			this.statusNoticeTextBox.Name = AnalyticsPanel.Messages[1566];
			this.statusNoticeTextBox.ReadOnly = true;
			this.statusNoticeTextBox.Size = new Size(277, 32);
			this.statusNoticeTextBox.TabIndex = 7;
			this.statusNoticeTextBox.Text = (string) Runtime2.RuntimeNames.eHJNYN113(11084);
			this.statusNoticeTextBox.TextAlign = HorizontalAlignment.Right;

			this.statusTextBox.BackColor = Color.White;
			this.statusTextBox.BorderStyle = BorderStyle.None;
			this.statusTextBox.Location = new Point(72, 82);
			this.statusTextBox.Multiline = true;
			this.statusTextBox.Name = AnalyticsPanel.Messages[1567];
			this.statusTextBox.ReadOnly = true;
			this.statusTextBox.ScrollBars = ScrollBars.Vertical;
			this.statusTextBox.Size = new Size(365, 160);
			this.statusTextBox.TabIndex = 6;

			this.statusIntroLabel.AutoSize = true;
			this.statusIntroLabel.Font = new Font(AnalyticsPanel.Messages[456], 9.75f, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
			this.statusIntroLabel.Location = new Point(15, 35);
			this.statusIntroLabel.Name = AnalyticsPanel.Messages[796];
			this.statusIntroLabel.Size = new Size(221, 32);
			this.statusIntroLabel.TabIndex = 5;
			this.statusIntroLabel.Text = (string) Runtime2.RuntimeNames.eHJNYN113(11244);

			this.statusTitleLabel.AutoSize = true;
			this.statusTitleLabel.Font = new Font(AnalyticsPanel.Messages[456], 9.75f, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
			this.statusTitleLabel.Location = new Point(15, 19);
			this.statusTitleLabel.Name = AnalyticsPanel.Messages[1568];
			this.statusTitleLabel.Size = new Size(149, 16);
			this.statusTitleLabel.TabIndex = 4;
			this.statusTitleLabel.Text = AnalyticsPanel.Messages[1569];

			this.renewPage.BackColor = Color.LightYellow;
			this.renewPage.Controls.Add(this.renewCancelButton);
			this.renewPage.Controls.Add(this.renewWarningLabel);
			this.renewPage.Controls.Add(this.renewTitleLabel);
			this.renewPage.Controls.Add(this.renewButton);
			this.renewPage.Controls.Add(this.reuseButton);
			this.renewPage.Controls.Add(this.renewLabel);
			this.renewPage.Controls.Add(this.renewNote);
			this.renewPage.Controls.Add(this.renewTextBox);
			this.renewPage.Controls.Add(this.renewKeyLabel);
			this.renewPage.Controls.Add(this.reuseLabel);
			this.renewPage.Location = new Point(4, 22);
			this.renewPage.Name = AnalyticsPanel.Messages[1570];
			this.renewPage.Padding = new Padding(3);
			this.renewPage.Size = new Size(524, 250);
			this.renewPage.TabIndex = 5;
			this.renewPage.Text = AnalyticsPanel.Messages[1570];

			this.renewCancelButton.DialogResult = DialogResult.Cancel;
			this.renewCancelButton.Font = new Font(AnalyticsPanel.Messages[456], 9.75f, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
			this.renewCancelButton.ForeColor = Color.Black;
			this.renewCancelButton.Location = new Point(443, 219);
			this.renewCancelButton.Name = AnalyticsPanel.Messages[994];
			this.renewCancelButton.Size = new Size(75, 23);
			this.renewCancelButton.TabIndex = 147;
			this.renewCancelButton.Tag = AnalyticsPanel.Messages[709];
			this.renewCancelButton.Text = AnalyticsPanel.Messages[709];
			this.renewCancelButton.UseVisualStyleBackColor = true;

			this.renewWarningLabel.AutoSize = true;
			this.renewWarningLabel.BackColor = Color.Transparent;
			this.renewWarningLabel.Font = new Font(AnalyticsPanel.Messages[456], 9.75f, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
			this.renewWarningLabel.ForeColor = Color.OrangeRed;
			this.renewWarningLabel.Location = new Point(23, 222);
			this.renewWarningLabel.Margin = new Padding(20, 10, 20, 0);
			this.renewWarningLabel.Name = AnalyticsPanel.Messages[1571];
			this.renewWarningLabel.Size = new Size(329, 16);
			this.renewWarningLabel.TabIndex = 146;
			this.renewWarningLabel.Text = AnalyticsPanel.Messages[1546];
			this.renewWarningLabel.Visible = false;

			this.renewTitleLabel.AutoSize = true;
			this.renewTitleLabel.Font = new Font(AnalyticsPanel.Messages[456], 9.75f, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
			this.renewTitleLabel.ForeColor = Color.OrangeRed;
			this.renewTitleLabel.Location = new Point(20, 16);
			this.renewTitleLabel.Name = AnalyticsPanel.Messages[944];
			this.renewTitleLabel.Size = new Size(208, 16);
			this.renewTitleLabel.TabIndex = 144;
			this.renewTitleLabel.Text = AnalyticsPanel.Messages[1572];

			this.renewButton.Font = new Font(AnalyticsPanel.Messages[456], 9.75f, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
			this.renewButton.ForeColor = Color.Black;
			this.renewButton.Location = new Point(362, 219);
			this.renewButton.Name = AnalyticsPanel.Messages[1573];
			this.renewButton.Size = new Size(75, 23);
			this.renewButton.TabIndex = 142;
			this.renewButton.Tag = AnalyticsPanel.Messages[1536];
			this.renewButton.Text = AnalyticsPanel.Messages[1536];
			this.renewButton.UseVisualStyleBackColor = true;
			this.renewButton.Click += new EventHandler(this.SubmitRenewal);

			this.reuseButton.Font = new Font(AnalyticsPanel.Messages[456], 9.75f, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
			this.reuseButton.ForeColor = Color.Black;
			this.reuseButton.Location = new Point(111, 114);
			this.reuseButton.Name = AnalyticsPanel.Messages[1455];
			this.reuseButton.Size = new Size(285, 36);
			this.reuseButton.TabIndex = 0;
			this.reuseButton.Tag = AnalyticsPanel.Messages[1536];
			this.reuseButton.Text = AnalyticsPanel.Messages[1574];
			this.reuseButton.UseVisualStyleBackColor = true;
			this.reuseButton.Click += new EventHandler(this.ReuseKey);

			this.renewLabel.AutoSize = true;
			this.renewLabel.Font = new Font(AnalyticsPanel.Messages[456], 9.75f, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
			this.renewLabel.ForeColor = Color.Black;
			this.renewLabel.Location = new Point(41, 165);
			this.renewLabel.Name = AnalyticsPanel.Messages[803];
			this.renewLabel.Size = new Size(281, 16);
			this.renewLabel.TabIndex = 138;
			this.renewLabel.Text = AnalyticsPanel.Messages[1575];

			this.renewNote.BackColor = Color.Transparent;
			this.renewNote.Font = new Font(AnalyticsPanel.Messages[456], 9f, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
			this.renewNote.ForeColor = Color.ForestGreen;
			this.renewNote.Location = new Point(23, 40);
			this.renewNote.Margin = new Padding(20, 10, 20, 0);
			this.renewNote.Name = AnalyticsPanel.Messages[812];
			this.renewNote.Size = new Size(478, 34);
			this.renewNote.TabIndex = 141;
			this.renewNote.Text = AnalyticsPanel.Messages[1576] + AnalyticsPanel.Messages[1577] + AnalyticsPanel.Messages[1578];

			this.renewTextBox.Location = new Point(111, 184);
			this.renewTextBox.Name = AnalyticsPanel.Messages[1579];
			this.renewTextBox.Size = new Size(285, 21);
			this.renewTextBox.TabIndex = 140;

			this.renewKeyLabel.AutoSize = true;
			this.renewKeyLabel.Font = new Font(AnalyticsPanel.Messages[456], 9.75f, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
			this.renewKeyLabel.ForeColor = Color.Black;
			this.renewKeyLabel.Location = new Point(71, 185);
			this.renewKeyLabel.Name = AnalyticsPanel.Messages[810];
			this.renewKeyLabel.Size = new Size(34, 16);
			this.renewKeyLabel.TabIndex = 139;
			this.renewKeyLabel.Text = AnalyticsPanel.Messages[1541];

			this.reuseLabel.AutoSize = true;
			this.reuseLabel.Font = new Font(AnalyticsPanel.Messages[456], 9.75f, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
			this.reuseLabel.ForeColor = Color.Black;
			this.reuseLabel.Location = new Point(41, 85);
			this.reuseLabel.Name = AnalyticsPanel.Messages[825];
			this.reuseLabel.Size = new Size(211, 16);
			this.reuseLabel.TabIndex = 137;
			this.reuseLabel.Text = AnalyticsPanel.Messages[1580];

			this.headerLabel.BackColor = Color.Transparent;
			this.headerLabel.Font = new Font(AnalyticsPanel.Messages[456], 9f, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
			this.headerLabel.ForeColor = Color.ForestGreen;
			this.headerLabel.Location = new Point(23, 68);
			this.headerLabel.Margin = new Padding(20, 10, 20, 0);
			this.headerLabel.Name = AnalyticsPanel.Messages[734];
			this.headerLabel.Size = new Size(532, 34);
			this.headerLabel.TabIndex = 104;
			this.headerLabel.Text = AnalyticsPanel.Messages[1581] + AnalyticsPanel.Messages[1582];

			this.bannerPanel.BackColor = Color.FromArgb(192, 255, 192);
			this.bannerPanel.Controls.Add(this.bannerTextLabel);
			this.bannerPanel.Controls.Add(this.bannerTitleLabel);
			this.bannerPanel.Dock = DockStyle.Top;
			this.bannerPanel.Font = new Font(AnalyticsPanel.Messages[456], 8.25f, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
			this.bannerPanel.Location = new Point(3, 3);
			this.bannerPanel.Margin = new Padding(0);
			this.bannerPanel.Name = AnalyticsPanel.Messages[737];
			this.bannerPanel.Padding = new Padding(10);
			this.bannerPanel.Size = new Size(570, 55);
			this.bannerPanel.TabIndex = 103;

			this.bannerTextLabel.BackColor = Color.Transparent;
			this.bannerTextLabel.Font = new Font(AnalyticsPanel.Messages[456], 9f, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
			this.bannerTextLabel.ForeColor = Color.Black;
			this.bannerTextLabel.Location = new Point(146, 10);
			this.bannerTextLabel.Margin = new Padding(0);
			this.bannerTextLabel.Name = AnalyticsPanel.Messages[738];
			this.bannerTextLabel.Size = new Size(414, 34);
			this.bannerTextLabel.TabIndex = 100;
			this.bannerTextLabel.Text = AnalyticsPanel.Messages[1583] + AnalyticsPanel.Messages[1584];

			this.bannerTitleLabel.BackColor = Color.Transparent;
			this.bannerTitleLabel.Font = new Font(AnalyticsPanel.Messages[456], 9.75f, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
			this.bannerTitleLabel.ForeColor = Color.Black;
			this.bannerTitleLabel.Location = new Point(1, 1);
			this.bannerTitleLabel.Margin = new Padding(10);
			this.bannerTitleLabel.Name = AnalyticsPanel.Messages[741];
			this.bannerTitleLabel.Size = new Size(135, 53);
			this.bannerTitleLabel.TabIndex = 99;
			this.bannerTitleLabel.Text = (string) Runtime2.RuntimeNames.eHJNYN113(11358);
			this.bannerTitleLabel.TextAlign = ContentAlignment.MiddleCenter;

			this.outerTabs.Alignment = TabAlignment.Bottom;
			this.outerTabs.Controls.Add(this.mainPage);
			this.outerTabs.Dock = DockStyle.Top;
			this.outerTabs.Location = new Point(0, 0);
			this.outerTabs.Multiline = true;
			this.outerTabs.Name = AnalyticsPanel.Messages[748];
			this.outerTabs.SelectedIndex = 0;
			this.outerTabs.Size = new Size(584, 444);
			this.outerTabs.TabIndex = 2;

			this.AutoScaleMode = AutoScaleMode.None;
			this.BackColor = Color.White;
			this.ClientSize = new Size(584, 458);
			this.Controls.Add(this.outerTabs);
			this.Font = new Font(AnalyticsPanel.Messages[456], 9f, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
			this.ForeColor = Color.DimGray;
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.Margin = new Padding(4);
			this.Name = AnalyticsPanel.Messages[1585];
			this.Text = AnalyticsPanel.Messages[1586];
			this.Shown += new EventHandler(this.OnShown);
			this.mainPage.ResumeLayout(false);
			this.tabs.ResumeLayout(false);
			this.activatePage.ResumeLayout(false);
			this.activatePage.PerformLayout();
			this.accountPage.ResumeLayout(false);
			this.accountPage.PerformLayout();
			this.agreementPage.ResumeLayout(false);
			this.supportPage.ResumeLayout(false);
			this.supportPage.PerformLayout();
			this.statusPage.ResumeLayout(false);
			this.statusPage.PerformLayout();
			this.renewPage.ResumeLayout(false);
			this.renewPage.PerformLayout();
			this.bannerPanel.ResumeLayout(false);
			this.outerTabs.ResumeLayout(false);
			this.ResumeLayout(false);
		}
	}
}
