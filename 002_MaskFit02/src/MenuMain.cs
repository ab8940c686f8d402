/*
 * A launcher window whose 3x3 grid of buttons takes different labels, images and actions in one of
 * three menu states: Main, Database or Setting. Buttons 1 to 6 all route through buttonMenu_Click.
 * It first opens a database picker when the chosen action needs a database and none is set, then
 * dispatches by control name to a handler that switches on MenuKind and opens a modal form while
 * this window is hidden. FormLoadCompleted blocks clicks and closing until Shown has built the
 * grid. MenuChange only repaints the buttons, so any code that switches menus also assigns
 * MenuKind.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Windows.Forms;

namespace MaskFit02;

public class MenuMain : Form
{
	/// <summary>
	/// Selects which set of actions the grid carries; MenuChange paints it and every button handler
	/// switches on it.
	/// </summary>
	private enum MenuKindEnum
	{
		Main,
		Database,
		Setting,
		ENUM_MAX
	}

	private IContainer components;

	private Button button5;

	private Button button4;

	private Button button3;

	private Button button2;

	private Button button1;

	private Button button6;

	private Button button8;

	private TableLayoutPanel tableLayoutPanel1;

	private Button button7;

	/// <summary>
	/// Load stage: 0 before Shown, 1 while Shown sets up, 2 afterwards. Handlers for buttons 1 to 5
	/// and FormClosing act only at 2.
	/// </summary>
	private int FormLoadCompleted;

	/// <summary>
	/// Starts as Main, the enum's zero value. It changes only through buttons 4 and 5 (from Main)
	/// and button 8 (back to Main).
	/// </summary>
	private MenuKindEnum MenuKind;

	protected override void Dispose(bool disposing)
	{
		if (disposing && components != null)
		{
			components.Dispose();
		}
		base.Dispose(disposing);
	}

	/// <summary>
	/// Texts, sizes and grid placement come from the form's resources through ApplyResources.
	/// Buttons 1 to 6 share buttonMenu_Click, so the database check runs before each of them. Grid
	/// cells are (column, row): buttons 1 to 3 fill row 0, buttons 4 to 6 fill row 1, and buttons 7
	/// and 8 sit in row 2, columns 0 and 2.
	/// </summary>
	private void InitializeComponent()
	{
		System.ComponentModel.ComponentResourceManager componentResourceManager = new System.ComponentModel.ComponentResourceManager(typeof(MenuMain));
		button5 = new System.Windows.Forms.Button();
		button4 = new System.Windows.Forms.Button();
		button8 = new System.Windows.Forms.Button();
		button6 = new System.Windows.Forms.Button();
		button3 = new System.Windows.Forms.Button();
		button2 = new System.Windows.Forms.Button();
		button1 = new System.Windows.Forms.Button();
		tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
		button7 = new System.Windows.Forms.Button();
		tableLayoutPanel1.SuspendLayout();
		SuspendLayout();
		componentResourceManager.ApplyResources(button5, "button5");
		button5.BackgroundImage = Properties.Resources.Setup;
		button5.ForeColor = System.Drawing.Color.White;
		button5.Name = "button5";
		button5.UseCompatibleTextRendering = true;
		button5.UseVisualStyleBackColor = true;
		button5.Click += new System.EventHandler(buttonMenu_Click);
		componentResourceManager.ApplyResources(button4, "button4");
		button4.BackgroundImage = Properties.Resources.Administration;
		button4.ForeColor = System.Drawing.Color.White;
		button4.Name = "button4";
		button4.UseCompatibleTextRendering = true;
		button4.UseVisualStyleBackColor = true;
		button4.Click += new System.EventHandler(buttonMenu_Click);
		componentResourceManager.ApplyResources(button8, "button8");
		button8.BackgroundImage = Properties.Resources.Return;
		button8.ForeColor = System.Drawing.Color.White;
		button8.Name = "button8";
		button8.UseVisualStyleBackColor = true;
		button8.Click += new System.EventHandler(button8_Click);
		componentResourceManager.ApplyResources(button6, "button6");
		button6.ForeColor = System.Drawing.Color.White;
		button6.Name = "button6";
		button6.UseCompatibleTextRendering = true;
		button6.UseVisualStyleBackColor = true;
		button6.Click += new System.EventHandler(buttonMenu_Click);
		componentResourceManager.ApplyResources(button3, "button3");
		button3.BackgroundImage = Properties.Resources.RLTME;
		button3.ForeColor = System.Drawing.Color.White;
		button3.Name = "button3";
		button3.UseCompatibleTextRendering = true;
		button3.UseVisualStyleBackColor = true;
		button3.Click += new System.EventHandler(buttonMenu_Click);
		componentResourceManager.ApplyResources(button2, "button2");
		button2.BackgroundImage = Properties.Resources.CHECK;
		button2.ForeColor = System.Drawing.Color.White;
		button2.Name = "button2";
		button2.UseCompatibleTextRendering = true;
		button2.UseVisualStyleBackColor = true;
		button2.Click += new System.EventHandler(buttonMenu_Click);
		componentResourceManager.ApplyResources(button1, "button1");
		button1.BackColor = System.Drawing.Color.MidnightBlue;
		button1.BackgroundImage = Properties.Resources.FIT;
		button1.ForeColor = System.Drawing.Color.White;
		button1.Name = "button1";
		button1.UseCompatibleTextRendering = true;
		button1.UseVisualStyleBackColor = false;
		button1.Click += new System.EventHandler(buttonMenu_Click);
		componentResourceManager.ApplyResources(tableLayoutPanel1, "tableLayoutPanel1");
		tableLayoutPanel1.Controls.Add(button1, 0, 0);
		tableLayoutPanel1.Controls.Add(button2, 1, 0);
		tableLayoutPanel1.Controls.Add(button6, 2, 1);
		tableLayoutPanel1.Controls.Add(button5, 1, 1);
		tableLayoutPanel1.Controls.Add(button3, 2, 0);
		tableLayoutPanel1.Controls.Add(button4, 0, 1);
		tableLayoutPanel1.Controls.Add(button8, 2, 2);
		tableLayoutPanel1.Controls.Add(button7, 0, 2);
		tableLayoutPanel1.Name = "tableLayoutPanel1";
		componentResourceManager.ApplyResources(button7, "button7");
		button7.BackgroundImage = Properties.Resources.MQ;
		button7.ForeColor = System.Drawing.Color.White;
		button7.Name = "button7";
		button7.UseCompatibleTextRendering = true;
		button7.UseVisualStyleBackColor = true;
		button7.Click += new System.EventHandler(button7_Click);
		componentResourceManager.ApplyResources(this, "$this");
		AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
		BackColor = System.Drawing.Color.MidnightBlue;
		Controls.Add(tableLayoutPanel1);
		FormBorderStyle = System.Windows.Forms.FormBorderStyle.Fixed3D;
		Name = "MenuMain";
		Shown += new System.EventHandler(MenuMain_Shown);
		FormClosed += new System.Windows.Forms.FormClosedEventHandler(MenuMain_FormClosed);
		FormClosing += new System.Windows.Forms.FormClosingEventHandler(MenuMain_FormClosing);
		tableLayoutPanel1.ResumeLayout(false);
		ResumeLayout(false);
	}

	public MenuMain()
	{
		// Msr.Init runs only while OwnLoadCompleted is false; Shown sets it to true, so any later
		// MenuMain skips Init.
		if (!Msr.OwnLoadCompleted)
		{
			Msr.Init();
		}
		InitializeComponent();
	}

	private void MenuMain_FormClosing(object sender, FormClosingEventArgs e)
	{
		// Closing is refused until Shown has finished, so the exit prompt never appears over a
		// half-built menu.
		if (FormLoadCompleted < 2)
		{
			e.Cancel = true;
		}
		else if (MessageBox.Show(Properties.Resources.MSG_Exit, Properties.Resources.ExitStr2, MessageBoxButtons.OKCancel, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1) != DialogResult.OK)
		{
			// Any answer other than OK keeps the window open.
			e.Cancel = true;
		}
	}

	private void MenuMain_FormClosed(object sender, FormClosedEventArgs e)
	{
		// Runs only once closing has been allowed: re-enables suspend through PowerManage, then
		// shuts Msr down.
		PowerManage.EnableSuspend();
		Msr.Exit();
	}

	private void MenuMain_Shown(object sender, EventArgs e)
	{
		// Setup runs on the first Shown only.
		if (FormLoadCompleted <= 0)
		{
			FormLoadCompleted = 1;
			if (!Msr.OwnLoadCompleted)
			{
				Msr.OwnLoadCompleted = true;
			}
			Msr.ChineseLangFontChkForm(this);
			StartPosition = FormStartPosition.CenterScreen;
			base.Icon = Properties.Resources.AcuuFit9000;
			Text = "";
			Msr.SoftwareTitleDisp(this);
			MenuChange(MenuKindEnum.Main);
			// Raised to 2 only after MenuChange has painted the grid, so clicks stay ignored while
			// buttons are being filled.
			FormLoadCompleted = 2;
			PowerManage.DisableSuspend_OFF();
		}
	}

	private void buttonMenu_Click(object sender, EventArgs e)
	{
		Button button = (Button)sender;
		// The picker opens when no database file is set and the action needs one. In Main that
		// means buttons 1 and 2, plus button 6 under Japanese, either Chinese or Korean. In
		// Database it means every button except 5, which opens the picker itself. Example: in
		// Database with no file, pressing button 3 opens SelectDatabase; if the file name is still
		// empty afterwards, the method returns and ProtocolData never opens.
		if (string.IsNullOrEmpty(Msr.Setting.CurrentDatabaseFileName) && ((button.Name == "button1" && MenuKind == MenuKindEnum.Main) || (button.Name == "button2" && MenuKind == MenuKindEnum.Main) || (button.Name == "button6" && MenuKind == MenuKindEnum.Main && (Msr.Setting.LangKind == Language.Japanese || Msr.Setting.LangKind == Language.SCHINESE || Msr.Setting.LangKind == Language.TCHINESE || Msr.Setting.LangKind == Language.KorVersion)) || (button.Name == "button1" && MenuKind == MenuKindEnum.Database) || (button.Name == "button2" && MenuKind == MenuKindEnum.Database) || (button.Name == "button3" && MenuKind == MenuKindEnum.Database) || (button.Name == "button4" && MenuKind == MenuKindEnum.Database) || (button.Name == "button6" && MenuKind == MenuKindEnum.Database)))
		{
			Form form = new SelectDatabase
			{
				StartPosition = FormStartPosition.CenterScreen
			};
			Hide();
			form.ShowDialog();
			form.Dispose();
			Show();
			if (string.IsNullOrEmpty(Msr.Setting.CurrentDatabaseFileName))
			{
				return;
			}
			// The title now shows the database, with network text appended when communication is
			// over LAN.
			Text = Msr.MakeDatabaseTitleText();
			if (Msr.Setting.CommunicationKind == CommunicationSetup.EnumCommunicationKind.Lan)
			{
				Text = Text + " " + Msr.MakeNetworkTitleText();
			}
		}
		// Routing relies on each control's Name string set in InitializeComponent, so renaming a
		// control silently breaks its dispatch.
		if (button.Name == "button1")
		{
			button1_Click(sender, e);
		}
		else if (button.Name == "button2")
		{
			button2_Click(sender, e);
		}
		else if (button.Name == "button3")
		{
			button3_Click(sender, e);
		}
		else if (button.Name == "button4")
		{
			button4_Click(sender, e);
		}
		else if (button.Name == "button5")
		{
			button5_Click(sender, e);
		}
		else
		{
			// Any other name returns before the font check below.
			if (!(button.Name == "button6"))
			{
				return;
			}
			button6_Click(sender, e);
		}
		// Reapplied after the handler because MenuChange may have replaced button texts.
		Msr.ChineseLangFontChkForm(this);
	}

	/// <summary>
	/// Opens a fit test in Main, PeopleData in Database, or CommunicationSetup in Setting.
	/// </summary>
	private void button1_Click(object sender, EventArgs e)
	{
		if (FormLoadCompleted < 2)
		{
			return;
		}
		Form form = null;
		switch (MenuKind)
		{
		default:
			return;
		case MenuKindEnum.Main:
		{
			bool flag = false;
			// Looks for any unit in CommServer.UnitInfo that has passed validation. If none has,
			// the user is asked whether to run ValidationCheck first; answering No still opens
			// FitTestData.
			for (int i = 0; i < (int)UnitEnum.ENUM_MAX; i++)
			{
				if (CommServer.UnitInfo[i].ValidationSuccessFlag)
				{
					flag = true;
					break;
				}
			}
			if (flag)
			{
				form = new FitTestData(ShowConfirmScreenFlag: true);
				break;
			}
			DialogResult dialogResult = MessageBox.Show(Properties.Resources._Common_ValidationCheckExecute, Text, MessageBoxButtons.YesNo, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1);
			form = (dialogResult != DialogResult.Yes) ? new FitTestData(ShowConfirmScreenFlag: true) : new ValidationCheck();
			break;
		}
		case MenuKindEnum.Database:
			form = new PeopleData();
			break;
		case MenuKindEnum.Setting:
			form = new CommunicationSetup();
			break;
		}
		// The default branch returns, so form is always set here.
		form.StartPosition = FormStartPosition.CenterScreen;
		Hide();
		form.ShowDialog();
		form.Dispose();
		// After a Main-menu form closes on Bluetooth, CommServer is restarted by calling Exit and
		// then Init(false).
		if (MenuKind == MenuKindEnum.Main && Msr.Setting.CommunicationKind == CommunicationSetup.EnumCommunicationKind.Bluetooth)
		{
			CommServer.Exit();
			CommServer.Init(false);
		}
		// Resets the title to the software title, dropping any database title.
		Text = "";
		Msr.SoftwareTitleDisp(this);
		Show();
	}

	/// <summary>
	/// Opens ValidationCheck in Main, RespiratorData in Database, or GlobalSettings in Setting.
	/// </summary>
	private void button2_Click(object sender, EventArgs e)
	{
		if (FormLoadCompleted < 2)
		{
			return;
		}
		Form form;
		switch (MenuKind)
		{
		default:
			return;
		case MenuKindEnum.Main:
			form = new ValidationCheck();
			break;
		case MenuKindEnum.Database:
			form = new RespiratorData();
			break;
		case MenuKindEnum.Setting:
			form = new GlobalSettings();
			break;
		}
		form.StartPosition = FormStartPosition.CenterScreen;
		Hide();
		form.ShowDialog();
		form.Dispose();
		if (MenuKind == MenuKindEnum.Main && Msr.Setting.CommunicationKind == CommunicationSetup.EnumCommunicationKind.Bluetooth)
		{
			CommServer.Exit();
			CommServer.Init(false);
		}
		// MenuChange reads LangKind and ConnectExecutedFlag, so repainting after GlobalSettings
		// picks up changes to them.
		if (MenuKind == MenuKindEnum.Setting)
		{
			MenuChange(MenuKindEnum.Setting);
		}
		Text = "";
		Msr.SoftwareTitleDisp(this);
		Show();
	}

	/// <summary>
	/// Opens RealTimeData in Main, ProtocolData in Database, or DeviceInfo in Setting.
	/// </summary>
	private void button3_Click(object sender, EventArgs e)
	{
		if (FormLoadCompleted < 2)
		{
			return;
		}
		Form form;
		switch (MenuKind)
		{
		default:
			return;
		case MenuKindEnum.Main:
			form = new RealTimeData();
			break;
		case MenuKindEnum.Database:
			form = new ProtocolData();
			break;
		case MenuKindEnum.Setting:
			form = new DeviceInfo();
			break;
		}
		form.StartPosition = FormStartPosition.CenterScreen;
		Hide();
		form.ShowDialog();
		form.Dispose();
		if (MenuKind == MenuKindEnum.Main && Msr.Setting.CommunicationKind == CommunicationSetup.EnumCommunicationKind.Bluetooth)
		{
			CommServer.Exit();
			CommServer.Init(false);
		}
		Text = "";
		Msr.SoftwareTitleDisp(this);
		Show();
	}

	private void button4_Click(object sender, EventArgs e)
	{
		if (FormLoadCompleted < 2)
		{
			return;
		}
		// Main switches to the Database menu and Database opens PrintData. Setting hides this
		// button, so it falls to the default and returns.
		switch (MenuKind)
		{
		default:
			return;
		case MenuKindEnum.Main:
			MenuChange(MenuKindEnum.Database);
			MenuKind = MenuKindEnum.Database;
			return;
		case MenuKindEnum.Database:
		{
			Form form = new PrintData();
			form.StartPosition = FormStartPosition.CenterScreen;
			Hide();
			// The title is reset before the dialog opens, so on return it shows the software title
			// rather than the database.
			Text = "";
			Msr.SoftwareTitleDisp(this);
			form.ShowDialog();
			form.Dispose();
			Show();
			break;
		}
		}
	}

	private void button5_Click(object sender, EventArgs e)
	{
		if (FormLoadCompleted < 2)
		{
			return;
		}
		// Main switches to the Setting menu. Database opens SelectDatabase and then rebuilds the
		// database title, whether or not a file was chosen.
		switch (MenuKind)
		{
		default:
			return;
		case MenuKindEnum.Main:
			MenuChange(MenuKindEnum.Setting);
			MenuKind = MenuKindEnum.Setting;
			return;
		case MenuKindEnum.Database:
		{
			Form form = new SelectDatabase();
			form.StartPosition = FormStartPosition.CenterScreen;
			Hide();
			Text = "";
			Msr.SoftwareTitleDisp(this);
			form.ShowDialog();
			form.Dispose();
			Show();
			Text = Msr.MakeDatabaseTitleText();
			if (Msr.Setting.CommunicationKind == CommunicationSetup.EnumCommunicationKind.Lan)
			{
				Text = Text + " " + Msr.MakeNetworkTitleText();
			}
			break;
		}
		}
	}

	private void button6_Click(object sender, EventArgs e)
	{
		// Unlike buttons 1 to 5, this handler does not check FormLoadCompleted.
		Form form;
		switch (MenuKind)
		{
		default:
			return;
		case MenuKindEnum.Main:
			// Main opens FitTestData without the confirm screen; Database opens
			// AdvancedDatabaseTools.
			form = (Msr.Setting.LangKind == Language.Japanese || Msr.Setting.LangKind == Language.SCHINESE || Msr.Setting.LangKind == Language.TCHINESE || Msr.Setting.LangKind == Language.KorVersion) ? new FitTestData(ShowConfirmScreenFlag: false) : new FitTestData(ShowConfirmScreenFlag: false);
			break;
		case MenuKindEnum.Database:
			form = new AdvancedDatabaseTools();
			break;
		}
		form.StartPosition = FormStartPosition.CenterScreen;
		Hide();
		Text = "";
		Msr.SoftwareTitleDisp(this);
		form.ShowDialog();
		form.Dispose();
		Show();
		if (MenuKind == MenuKindEnum.Main && Msr.Setting.CommunicationKind == CommunicationSetup.EnumCommunicationKind.Bluetooth)
		{
			CommServer.Exit();
			CommServer.Init(false);
		}
		// Unlike buttons 1 to 3, the title ends as the database title, plus network text on LAN,
		// even in the Main menu.
		Text = Msr.MakeDatabaseTitleText();
		if (Msr.Setting.CommunicationKind == CommunicationSetup.EnumCommunicationKind.Lan)
		{
			Text = Text + " " + Msr.MakeNetworkTitleText();
		}
	}

	private void button7_Click(object sender, EventArgs e)
	{
		// Starts a process with a string resource. MenuChange shows this button only in Main and
		// only for languages other than Japanese, Chinese or Korean.
		Process.Start(Properties.Resources.MenuMain_MelneLix_URL);
	}

	private void button8_Click(object sender, EventArgs e)
	{
		MenuKindEnum menuKindEnum;
		// Database and Setting both return to Main; in Main the button is hidden and the default
		// returns.
		switch (MenuKind)
		{
		default:
			return;
		case MenuKindEnum.Database:
			menuKindEnum = MenuKindEnum.Main;
			break;
		case MenuKindEnum.Setting:
			menuKindEnum = MenuKindEnum.Main;
			break;
		}
		MenuKind = menuKindEnum;
		MenuChange(MenuKind);
	}

	/// <summary>
	/// Paints texts, images, visibility and row heights for menu m; it never assigns MenuKind. Rows
	/// are 40/40/20 percent for Japanese, Chinese or Korean, and 35/35/30 otherwise, where the
	/// bottom row holds the visible button 7.
	/// </summary>
	private void MenuChange(MenuKindEnum m)
	{
		tableLayoutPanel1.RowCount = 3;
		if (Msr.Setting.LangKind == Language.Japanese || Msr.Setting.LangKind == Language.SCHINESE || Msr.Setting.LangKind == Language.TCHINESE || Msr.Setting.LangKind == Language.KorVersion)
		{
			tableLayoutPanel1.RowStyles[0].SizeType = SizeType.Percent;
			tableLayoutPanel1.RowStyles[0].Height = 40f;
			tableLayoutPanel1.RowStyles[1].SizeType = SizeType.Percent;
			tableLayoutPanel1.RowStyles[1].Height = 40f;
			tableLayoutPanel1.RowStyles[2].SizeType = SizeType.Percent;
			tableLayoutPanel1.RowStyles[2].Height = 20f;
		}
		else
		{
			tableLayoutPanel1.RowStyles[0].SizeType = SizeType.Percent;
			tableLayoutPanel1.RowStyles[0].Height = 35f;
			tableLayoutPanel1.RowStyles[1].SizeType = SizeType.Percent;
			tableLayoutPanel1.RowStyles[1].Height = 35f;
			tableLayoutPanel1.RowStyles[2].SizeType = SizeType.Percent;
			tableLayoutPanel1.RowStyles[2].Height = 30f;
			button7.BackgroundImage = Properties.Resources.MQ;
		}
		if (m == MenuKindEnum.Main)
		{
			button1.Enabled = true;
			button1.Visible = true;
			button1.Text = Properties.Resources.MenuMain_Fit_Test;
			if (Msr.Setting.LangKind == Language.Japanese)
			{
				button1.BackgroundImage = Properties.Resources.FITTEST;
			}
			else
			{
				button1.BackgroundImage = Properties.Resources.FIT;
			}
			button2.Visible = true;
			button2.Text = Properties.Resources.MenuMain_Validation_Check;
			button2.BackgroundImage = Properties.Resources.CHECK;
			button3.Visible = true;
			if (Msr.Setting.LangKind == Language.Japanese)
			{
				button3.Text = Properties.Resources.MenuMain_Traning;
			}
			else
			{
				button3.Text = Properties.Resources.MenuMain_Realtime;
			}
			if (Msr.Setting.LangKind == Language.Japanese)
			{
				button3.BackgroundImage = Properties.Resources.RLTME_J;
			}
			else
			{
				button3.BackgroundImage = Properties.Resources.RLTME;
			}
			button4.Visible = true;
			button4.Text = Properties.Resources.MenuMain_Administration;
			if (Msr.Setting.LangKind == Language.Japanese)
			{
				button4.BackgroundImage = Properties.Resources.Administration_J;
			}
			else
			{
				button4.BackgroundImage = Properties.Resources.Administration;
			}
			button5.Visible = true;
			button5.Text = Properties.Resources.MenuMain_Setup;
			if (Msr.Setting.LangKind == Language.Japanese)
			{
				button5.BackgroundImage = Properties.Resources.Setup_J;
			}
			else
			{
				button5.BackgroundImage = Properties.Resources.Setup;
			}
			// Only Japanese gets a different button 6 label and image; every other language gets
			// the fit-check pair.
			if (Msr.Setting.LangKind == Language.Japanese)
			{
				button6.Visible = true;
				button6.Text = Properties.Resources.MenuMain_DaylyCheck;
				button6.BackgroundImage = Properties.Resources.Dayly_Check;
			}
			else if (Msr.Setting.LangKind == Language.SCHINESE || Msr.Setting.LangKind == Language.TCHINESE)
			{
				button6.Visible = true;
				button6.Text = Properties.Resources.MENU_FitCheck;
				button6.BackgroundImage = Properties.Resources.FITCheck;
			}
			else if (Msr.Setting.LangKind == Language.KorVersion)
			{
				button6.Visible = true;
				button6.Text = Properties.Resources.MENU_FitCheck;
				button6.BackgroundImage = Properties.Resources.FITCheck;
			}
			else
			{
				button6.Visible = true;
				button6.Text = Properties.Resources.MENU_FitCheck;
				button6.BackgroundImage = Properties.Resources.FITCheck;
			}
			// For these four languages button 7 is hidden and its image cleared, matching the
			// smaller bottom row.
			if (Msr.Setting.LangKind == Language.Japanese || Msr.Setting.LangKind == Language.SCHINESE || Msr.Setting.LangKind == Language.TCHINESE || Msr.Setting.LangKind == Language.KorVersion)
			{
				button7.Visible = false;
				button7.Text = "";
				button7.BackgroundImage = null;
			}
			else
			{
				button7.Visible = true;
				button7.Text = "";
				button7.BackgroundImage = Properties.Resources.MQ;
			}
			button8.Visible = false;
		}
		if (m == MenuKindEnum.Database)
		{
			button1.Enabled = true;
			button1.Visible = true;
			button1.Text = Properties.Resources.MenuMain_People;
			button1.BackgroundImage = Properties.Resources.PEOPLE;
			button2.Visible = true;
			button2.Text = Properties.Resources.MenuMain_Respirators;
			if (Msr.Setting.LangKind == Language.Japanese)
			{
				button2.BackgroundImage = Properties.Resources.RESPI_J;
			}
			else
			{
				button2.BackgroundImage = Properties.Resources.RESPI;
			}
			button3.Visible = true;
			button3.Text = Properties.Resources.MenuMain_Protocols;
			button3.BackgroundImage = Properties.Resources.PRTCL;
			button4.Visible = true;
			button4.Text = Properties.Resources.MenuMain_Reports;
			button4.BackgroundImage = Properties.Resources.RPRT;
			button5.Visible = true;
			button5.Text = Properties.Resources.MenuMain_Select_Database;
			button5.BackgroundImage = Properties.Resources.DB;
			button6.Visible = true;
			button6.Text = Properties.Resources.MenuMain_Toolbox;
			button6.BackgroundImage = Properties.Resources.ADV_DB;
			button7.Visible = false;
			button8.Visible = true;
		}
		if (m == MenuKindEnum.Setting)
		{
			// Communication setup is disabled while Msr.ConnectExecutedFlag is set. Main and
			// Database re-enable button 1, so every menu sets Enabled explicitly.
			if (Msr.ConnectExecutedFlag)
			{
				button1.Enabled = false;
			}
			else
			{
				button1.Enabled = true;
			}
			button1.Text = Properties.Resources.MenuMain_Communication_Setup;
			if (Msr.Setting.LangKind == Language.Japanese)
			{
				button1.BackgroundImage = Properties.Resources.Comunication_J;
			}
			else
			{
				button1.BackgroundImage = Properties.Resources.Comunication;
			}
			button2.Visible = true;
			button2.Text = Properties.Resources.MenuMain_Settings;
			button2.BackgroundImage = Properties.Resources.SET;
			button3.Visible = true;
			button3.Text = Properties.Resources.MenuMain_Version_Info;
			button3.BackgroundImage = Properties.Resources.INFO;
			// Setting uses only buttons 1 to 3 plus button 8 to return. The rest are hidden with
			// text and image cleared.
			button4.Visible = false;
			button4.Text = "";
			button4.BackgroundImage = null;
			button5.Visible = false;
			button5.Text = "";
			button5.BackgroundImage = null;
			button6.Visible = false;
			button6.Text = "";
			button6.BackgroundImage = null;
			button7.Visible = false;
			button8.Visible = true;
		}
	}
}
