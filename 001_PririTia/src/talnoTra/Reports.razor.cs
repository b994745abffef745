/*
 * Fills a report form's selections from stored arguments and keeps its dependent dropdown lists in
 * step. OnInitialized finds the host popup by a key built from the page URI and takes its
 * StepLines. LoadSelectionsAsync then reads the arguments in a fixed order: account, customer and
 * account ids, query lines, report type, columns, time period, then ad group. Each Load*Async call
 * runs only after the ids it passes to Connector are set. Property setters raise PropertyChanged.
 * While IsBusy is false, the time-period setters also switch on the start, duration or end mode
 * they belong to.
 */
using ExcelDna.Integration;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.WebView;
using Syncfusion.Blazor.DropDowns;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.IO.Compression;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Threading.Tasks;

namespace PririTia.talnoTra
{
	public partial class Reports : ComponentBase
	{
		/// <summary>
		/// The setter raises PropertyChanged on every assignment, even when the value is unchanged.
		/// The time-period setters below read this flag to decide whether a value change should
		/// also switch a mode on.
		/// </summary>
		internal bool IsBusy
		{
			get => AeV6jx2z;
			set
			{
				AeV6jx2z = value;
				OnPropertyChanged("IsBusy");
			}
		}

		public event PropertyChangedEventHandler PropertyChanged;

		/// <summary>
		/// A null name raises nothing. Callers here pass explicit property names, so
		/// CallerMemberName only fills the name when the argument is left out.
		/// </summary>
		protected void OnPropertyChanged([CallerMemberName] string name = null)
		{
			if (name != null)
			{
				PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(name));
			}
		}

		protected override void OnInitialized()
		{
			// The key is the full URI with the base part replaced by g[59]. HostWindow and
			// StepLines are taken from the popup only when a popup is registered under that key.
			// ResolveInput and PickCellAddress calls later depend on HostWindow.
			PageKey = nm.Uri.Replace(nm.BaseUri, raldaDex.g[59]);
			if (raldaDex.OpenPopups.ContainsKey(PageKey))
			{
				HostWindow = raldaDex.OpenPopups[PageKey];
				StepLines = HostWindow.StepLines;
			}
		}
		private async Task LoadSelectionsAsync(List<string> parameters, CancellationTokenSource cts)
		{
			// Cancellation is checked once here. Each Load*Async call below checks it again before
			// clearing its list.
			if (cts.IsCancellationRequested) { return; }
			if (parameters == null)
			{
				StepLines = new List<string>();
			}
			else
			{
				// StepLines holds the caller's list itself, not a copy, so the StepLines.Clear()
				// at the end also empties the list the caller passed in.
				StepLines = parameters;
			}
			Notes = StringValue(raldaDex.g[4870]);
			AccountName = StringValue(raldaDex.g[580]); //access token
			// Branch order matters: '*' first, then the resolve flag g[581], then an exact match
			// in AccountNames, then a '*'-prefixed match. For example, "sales" with only "*sales"
			// in AccountNames selects "*sales" and loads customers with AccountName "sales". Any
			// other name is kept as free text in AccountValue, and no customers are loaded.
			if (!string.IsNullOrEmpty(AccountName))
			{
				// A leading '*' marks the default account. Its token comes from BingAdsOAuth.GetDefaultProfile()
				// rather than the connector, and customers are not loaded on this branch.
				if (AccountName.StartsWith('*'))
				{
					Aeqxyv = null;
					AejGZW = "* Default Account";
					AccountName = BingAdsOAuth.GetDefaultProfile();
				}
				else if (BoolValue(raldaDex.g[581]))
				{
					Aeqxyv = null;
					AccountValue = AccountName;
					// The raw argument stays in AccountValue, and AccountName becomes the resolved
					// value that LoadCustomersAsync sends to Connector.
					AccountName = await HostWindow.ResolveInput(AccountValue, cts);
					await LoadCustomersAsync(cts);
				}
				else if (AccountNames.Contains(AccountName))
				{
					SelectedAccount = AccountName;
					await LoadCustomersAsync(cts);
				}
				else if (AccountNames.Contains("*" + AccountName))
				{
					SelectedAccount = "*" + AccountName;
					await LoadCustomersAsync(cts);
				}
				else
				{
					Aeqxyv = null;
					AccountValue = AccountName;
				}
			}
			Ae2x0yBX = StringValue(raldaDex.g[1399]);//Customer Id
			if (BoolValue(raldaDex.g[1401]))
			{
				AeXJx4k = Ae2x0yBX;
				Ae2x0yBX = await HostWindow.ResolveInput(AeXJx4k, cts);
				// A resolved value is treated as an id pair only when it contains '.'. For
				// example, "123.456" loads accounts for "123", then sets Aexk5xG to "456" and
				// loads campaigns. A value without a dot loads neither list.
				if (!string.IsNullOrEmpty(Ae2x0yBX) && Ae2x0yBX.Contains('.'))
				{
					var parts = Ae2x0yBX.Split('.');
					Ae2x0yBX = parts[0];
					await LoadAccountsAsync(cts);
					Aexk5xG = parts[1];
					await LoadCampaignsAsync(cts);
				}
			}
			else
			{
				// Accounts load before Aexk5xG is read, and both ids are copied into the bound
				// properties Aeqb4z0k and Ae5q5kQG.
				await LoadAccountsAsync(cts);//load account list
				Aexk5xG = StringValue(raldaDex.g[1400]);
				Aeqb4z0k = Ae2x0yBX;
				Ae5q5kQG = Aexk5xG;
				await LoadCampaignsAsync(cts);
			}
			if (HasArgument(raldaDex.g[34]))
			{
				List<string> queryLines = MultiValue(raldaDex.g[34]);
				if (queryLines.Count > 0)
				{
					// Tokens are split on spaces. A later token with the same prefix overwrites an
					// earlier one, so the last occurrence wins.
					foreach (var line in queryLines)
					{
						foreach (var item in line.Split(' '))
						{
							if (item.StartsWith(raldaDex.g[1431]))
							{
								// The slice offsets 8, 9 and 4 drop each matched prefix. They must
								// stay equal to the lengths of raldaDex.g[1431], g[1432] and
								// g[1433], or ids come out truncated or padded.
								Ae5k3zW5w = item[8..];
							}
							else if (item.StartsWith(raldaDex.g[1432]))
							{
								AexyBq = item[9..];
							}
							else if (item.StartsWith(raldaDex.g[1433]))
							{
								Aexk5xG = item[4..];
							}
						}
					}
					// Campaigns reload before ad groups so that each list is fetched with the ids
					// taken from the query lines.
					Ae5q5kQG = Aexk5xG;
					await LoadCampaignsAsync(cts);
					AeqVYw = AexyBq;
					await LoadAdGroupsAsync(cts);
					AeqYBZ = Ae5k3zW5w;
				}
			}
			// Setting the report type runs LoadReportColumns when the value changes, which fills
			// Ae9k9kx9w. The column matching below needs that list, so this assignment must come
			// first.
			Ae5k5g1x = StringValue(raldaDex.g[1405]);
			AeBbZ = StringValue(raldaDex.g[777]);
			var columns = StringValue(raldaDex.g[1409]);
			if (!string.IsNullOrEmpty(columns) && Ae9k9kx9w != null)
			{
				// Empty names from ",," are skipped, and names with no matching column are
				// dropped. A name listed twice is added twice. Columns whose Type is g[4877] go to
				// AeGzJ; all others go to AeQx3q1y.
				foreach (var columnName in columns.Split(',', StringSplitOptions.None))
				{
					if (!string.IsNullOrEmpty(columnName))
					{
						foreach (var column in Ae9k9kx9w)
						{
							if (columnName == column.name)
							{
								if (column.Type == raldaDex.g[4877])
								{
									AeGzJ.Add(new Item(column.name, column.DisplayName));
									break;
								}
								AeQx3q1y.Add(new Item(column.name, column.DisplayName));
								break;
							}
						}
					}
				}
			}
			var timePeriod = StringValue(raldaDex.g[1414]);
			if (!string.IsNullOrEmpty(timePeriod))
			{
				// A non-empty preset sets mode 0 even when none of the six comparisons match. In
				// that case Ae3kGQ keeps its previous value. Some presets are mapped to a
				// different g entry than the one they were compared with.
				TimePeriodMode = 0;
				if (timePeriod == raldaDex.g[423])
				{
					Ae3kGQ = raldaDex.g[423];
				}
				if (timePeriod == raldaDex.g[424])
				{
					Ae3kGQ = raldaDex.g[424];
				}
				if (timePeriod == raldaDex.g[4878])
				{
					Ae3kGQ = raldaDex.g[2211];
				}
				if (timePeriod == raldaDex.g[2550])
				{
					Ae3kGQ = raldaDex.g[4879];
				}
				if (timePeriod == raldaDex.g[2551])
				{
					Ae3kGQ = raldaDex.g[4880];
				}
				if (timePeriod == raldaDex.g[2552])
				{
					Ae3kGQ = raldaDex.g[2217];
				}
			}
			else
			{
				// Mode 1 builds a custom range. When both the g[949] date and the g[950] period
				// are present, AeJB6x1x ends as g[950] because it is checked later.
				TimePeriodMode = 1;
				if (!string.IsNullOrEmpty(StringValue(raldaDex.g[949])))
				{
					AeW9v1v = true;
					AeJB6x1x = raldaDex.g[949];
					var firstDate = DateValue(raldaDex.g[949]);
					AegQK = firstDate;
				}
				if (!string.IsNullOrEmpty(StringValue(raldaDex.g[950])))
				{
					AeW9v1v = true;
					AeJB6x1x = raldaDex.g[950];
					var firstPeriod = StringValue(raldaDex.g[950]);
					// A period is accepted only if it appears in the offered list; otherwise AekQG
					// is left unchanged.
					if (Ae0q2q0jG.Contains(firstPeriod))
					{
						AekQG = firstPeriod;
					}
				}
				// The value falls back from g[951] to g[952], but AeJB6x1x is set to g[951] in
				// both cases.
				var firstLast = StringValue(raldaDex.g[951]);
				if (string.IsNullOrEmpty(firstLast))
				{
					firstLast = StringValue(raldaDex.g[952]);
				}
				if (!string.IsNullOrEmpty(firstLast))
				{
					AeW9v1v = true;
					AeJB6x1x = raldaDex.g[951];
					Ae2qbz5v = firstLast;
				}
				if (!string.IsNullOrEmpty(StringValue(raldaDex.g[789])))
				{
					// Duration mode turns on whenever g[789] has a value. The period from g[961]
					// is applied only if Ae9g3g8z offers it.
					AeV5vw = true;
					Aey3q0z = StringValue(raldaDex.g[789]);
					var secondPeriod = StringValue(raldaDex.g[961]);
					if (Ae9g3g8z.Contains(secondPeriod))
					{
						Ae8xK4q = secondPeriod;
					}
				}
				// The end settings follow the same pattern as the start settings: a date, then a
				// period checked against AeQk7kW, then a g[956]/g[957] fallback that always
				// records g[956].
				if (!string.IsNullOrEmpty(StringValue(raldaDex.g[954])))
				{
					Ae2qq8qy = true;
					AeXzGW = raldaDex.g[954];
					var thirdDate = DateValue(raldaDex.g[954]);
					AeQqWx = thirdDate;
				}
				if (!string.IsNullOrEmpty(StringValue(raldaDex.g[955])))
				{
					Ae2qq8qy = true;
					AeXzGW = raldaDex.g[955];
					var thirdPeriod = StringValue(raldaDex.g[955]);
					if (AeQk7kW.Contains(thirdPeriod))
					{
						Aev6bg = thirdPeriod;
					}
				}
				var thirdLast = StringValue(raldaDex.g[956]);
				if (string.IsNullOrEmpty(thirdLast))
				{
					thirdLast = StringValue(raldaDex.g[957]);
				}
				if (!string.IsNullOrEmpty(thirdLast))
				{
					Ae2qq8qy = true;
					AeXzGW = raldaDex.g[956];
					Ae0qGW4y = thirdLast;
				}
			}
			if (HasArgument(raldaDex.g[1402]))
			{
				AexyBq = StringValue(raldaDex.g[1402]);
				// As with the customer id, a resolved "x.y" value is split. The ad groups for x
				// are loaded and y becomes Ae5k3zW5w. Without a dot, neither step happens.
				if (BoolValue(raldaDex.g[1404]))
				{
					AeX6jzX = AexyBq;
					AexyBq = await HostWindow.ResolveInput(AeX6jzX, cts);
					if (!string.IsNullOrEmpty(AexyBq) && AexyBq.Contains('.'))
					{
						var parts = AexyBq.Split('.');
						AexyBq = parts[0];
						await LoadAdGroupsAsync(cts);
						Ae5k3zW5w = parts[1];
					}
				}
				else
				{
					// Ad groups load before Ae5k3zW5w is read, and both values are copied into the
					// bound AeqVYw and AeqYBZ.
					await LoadAdGroupsAsync(cts);
					Ae5k3zW5w = StringValue(raldaDex.g[1403]);
					AeqVYw = AexyBq;
					AeqYBZ = Ae5k3zW5w;
				}
			}
			Aeqw3vY();
			foreach (var tabLine in MultiValue(raldaDex.g[1411]))
			{
				// Spaces inside each tab line are replaced with MessageSeparator.
				AeQ6bXG.Add(tabLine.Replace(' '.ToString(), raldaDex.MessageSeparator));
			}
			// This call is awaited before the g[1412] entries are added to AeJzXY.
			await AeQVZ8v();
			foreach (var entry in MultiValue(raldaDex.g[1412]))
			{
				AeJzXY.Add(entry);
			}
			StepLines.Clear();
		}

		/// <summary>
		/// Rebuilds AccountNames from the stored profile names. It returns the first name with any
		/// leading '*' removed, so "*main" gives "main". It returns null when there are no
		/// profiles.
		/// </summary>
		string LoadTokenTasks()
		{
			AccountNames.Clear();
			var tasks = BingAdsOAuth.GetProfileNames();
			foreach (var task in tasks)
			{
				AccountNames.Add(task);
			}
			if (tasks.Count > 0)
			{
				if (tasks[0].StartsWith('*'))
				{
					return tasks[0][1..];
				}
				else
				{
					return tasks[0];
				}
			}
			return null;
		}
		public string SelectedAccount
		{
			get => Aeqxyv;
			set
			{
				if (Aeqxyv != value)
				{
					Aeqxyv = value;
					OnPropertyChanged("SelectedAccount");
				}
			}
		}

		public string AccountValue
		{
			get => AejGZW;
			set
			{
				if (AejGZW != value)
				{
					AejGZW = value;
					OnPropertyChanged("AccountValue");
				}
			}
		}

		/// <summary>
		/// Called when the token task selection changes
		/// </summary>
		/// <param name="value">The new value from SelectedValue</param>
		/// <param name="cts">CancellationTokenSource</param>
		async Task ChangeTokenTaskAsync(string value, CancellationTokenSource cts)
		{
			// Writing the backing field Aeqxyv directly clears the selection without raising
			// PropertyChanged.
			if (cts.IsCancellationRequested) { return; }
			try
			{
				if (!string.IsNullOrEmpty(value))
				{
					Aeqxyv = null;
					if (value.StartsWith('*'))
					{
						AejGZW = "* Default Account";
						AccountName = BingAdsOAuth.GetDefaultProfile();
					}
					else
					{
						AejGZW = value;
						AccountName = await HostWindow.ResolveInput(value, cts);
					}
					// Customers load only when resolution or the default profile gives a non-empty
					// name.
					if (!string.IsNullOrEmpty(AccountName))
					{
						await LoadCustomersAsync(cts);//Load Customers
					}
				}
			}
			catch (Exception ex)
			{
				// Errors are shown only when StatusText is already non-null; otherwise the
				// exception is swallowed without a message.
				if (StatusText != null)
				{
					StatusText = "!Exception " + ex.Message;
				}
			}
		}

		async Task<string> LoadCustomersAsync(CancellationTokenSource cts)
		{
			if (cts.IsCancellationRequested) { return null; }
			// The list is cleared before the name check, so an empty AccountName leaves no stale
			// customers. An empty Connector result writes g[2087], MessageSeparator and the
			// account name to StatusText. The method returns null on every path.
			AeJgw2x.Clear();
			if (!string.IsNullOrEmpty(AccountName))
			{
				var result = await Connector.Ae6k5zx(AccountName, cts);
				if (result.Count == 0)
				{
					StatusText = raldaDex.g[2087] + raldaDex.MessageSeparator + AccountName;
				}
				else
				{
					foreach (var key in result.Keys)
					{
						AeJgw2x.Add(new Item(key, result[key]));
					}
				}
			}
			return null;
		}
		public string Aeqb4z0k
		{
			get => AeQxGb;
			set
			{
				if (AeQxGb != value)
				{
					AeQxGb = value;
					OnPropertyChanged("Aeqb4z0k");
				}
			}
		}

		async Task<string> LoadAccountsAsync(CancellationTokenSource cts)
		{
			if (cts.IsCancellationRequested) { return null; }
			// The list stays empty when Ae2x0yBX is empty. Both AccountName and Ae2x0yBX are
			// passed to Connector.
			Aejy5qg.Clear();
			if (!string.IsNullOrEmpty(Ae2x0yBX))
			{
				var result = await Connector.AexXZ(AccountName, Ae2x0yBX, cts);
				foreach (var key in result.Keys)
				{
					Aejy5qg.Add(new Item(key, result[key]));
				}
			}
			return null;
		}

		public string Ae5q5kQG
		{
			get => AeQJ9qj;
			set
			{
				if (AeQJ9qj != value)
				{
					AeQJ9qj = value;
					OnPropertyChanged("Ae5q5kQG");
				}
			}
		}

		public string AeXJx4k
		{
			get => AejGQJ;
			set
			{
				if (AejGQJ != value)
				{
					AejGQJ = value;
					OnPropertyChanged("AeXJx4k");
				}
			}
		}

		/// <summary>
		/// Called when the account task selection changes
		/// </summary>
		/// <param name="value">The new value from SelectedValue</param>
		/// <param name="cts">CancellationTokenSource</param>
		async Task ChangeAccountTaskAsync(string value, CancellationTokenSource cts)
		{
			if (cts.IsCancellationRequested) { return; }
			try
			{
				// The raw value goes into the backing field without notification. Ae5q5kQG takes
				// the resolved id only when that id is a key in the loaded Aejy5qg list. Campaigns
				// are loaded either way, using Aexk5xG as resolved.
				AejGQJ = value;
				Aexk5xG = await HostWindow.ResolveInput(value, cts);
				if (!string.IsNullOrEmpty(Aexk5xG))
				{
					foreach (var account in Aejy5qg)
					{
						if (account.Key.Equals(Aexk5xG))
						{
							Ae5q5kQG = Aexk5xG;
							break;
						}
					}
				}
				await LoadCampaignsAsync(cts);
			}
			catch (Exception ex)
			{
				if (StatusText != null)
				{
					StatusText = "!Exception " + ex.Message;
				}
			}
		}

		async Task<string> WaitForMainWindowAsync(CancellationTokenSource cts)
		{
			string result = null;
			if (cts.IsCancellationRequested) { return result; }
			string previousStatus = StatusText;
			// AeKkQj compares StatusText against this exact text, so the two strings must stay
			// identical. The previous status is put back afterwards, whatever the answer.
			StatusText = "...WAITING FOR MAIN WINDOW ACTION...";
			string answer = await HostWindow.PickCellAddress(false, cts);
			// Only an answer containing '!' is returned; an empty answer, or one without '!',
			// gives null.
			if (!string.IsNullOrEmpty(answer) && answer.Contains(char.ToString('!')))
			{
				result = answer;
			}
			StatusText = previousStatus;
			return result;
		}

		public string AeKkQj
		{
			get
			{
				// Picks one of three g entries: StatusText equal to description, the waiting text,
				// or anything else.
				if (description == StatusText)
				{
					return raldaDex.g[4806];
				}
				else if (StatusText == "...WAITING FOR MAIN WINDOW ACTION...")
				{
					return raldaDex.g[4807];
				}
				else
				{
					return raldaDex.g[4808];
				}
			}
		}
		public string AeqWBV
		{
			get => AeQV8kj;
			set
			{
				if (AeQV8kj != value)
				{
					AeQV8kj = value;
					// Only a changed value is stored and passed to AeqqGj.
					AeqqGj(value);
				}
			}
		}

		string AeX7zqz
		{
			get => AeJbGz;
			set
			{
				if (value != AeJbGz)
				{
					AeJbGz = value;
					OnPropertyChanged("AeX7zqz");
				}
			}
		}

		public ObservableCollection<Item> Aeqj2bY
		{
			get
			{
				// The collection is filled from Ae8xxb1v on the first read while it is empty, and
				// every read returns the same instance. If Ae8xxb1v is empty, the fill is retried
				// on each read.
				if (Ae0qzyk.Count == 0)
				{
					foreach (var reportType in Ae8xxb1v)
					{
						Ae0qzyk.Add(new Item(reportType.Id, reportType.Name));
					}
				}
				return Ae0qzyk;
			}
		}

		public string Ae5k5g1x
		{
			get => AeXWw;
			set
			{
				if (AeXWw != value)
				{
					AeXWw = value;
					LoadReportColumns();
				}
			}
		}

		void LoadReportColumns()
		{
			// Both offered lists are rebuilt from Connector's columns for the current report type.
			// When Connector returns null, the lists stay empty but the three flags are still
			// reset.
			OfferedDimensions.Clear();
			OfferedMetrics.Clear();
			Ae9k9kx9w = Connector.Current.AeXjyQ(Ae5k5g1x);
			if (Ae9k9kx9w != null)
			{
				foreach (var column in Ae9k9kx9w)
				{
					if (column.Type == raldaDex.g[4877])
					{
						OfferedDimensions.Add(new Item(column.name, column.DisplayName));
					}
					else
					{
						OfferedMetrics.Add(new Item(column.name, column.DisplayName));
					}
				}
			}
			// All three flags start true and only selected report types clear some of them. For
			// example, g[1510] and g[4946] clear Ae5q1vB4x and AejYBy, g[4939] clears AeJvBY,
			// g[1519] clears Ae5q1vB4x, and g[4950] clears Ae5q1vB4x and AeJvBY.
			Ae5q1vB4x = true;
			AeJvBY = true;
			AejYBy = true;
			if (Ae5k5g1x == raldaDex.g[1510])
			{
				Ae5q1vB4x = false;
				AejYBy = false;
			}
			else if (Ae5k5g1x == raldaDex.g[4939])
			{
				AeJvBY = false;
			}
			else if (Ae5k5g1x == raldaDex.g[4946])
			{
				Ae5q1vB4x = false;
				AejYBy = false;
			}
			else if (Ae5k5g1x == raldaDex.g[1519])
			{
				Ae5q1vB4x = false;
			}
			else if (Ae5k5g1x == raldaDex.g[4950])
			{
				Ae5q1vB4x = false;
				AeJvBY = false;
			}
		}

		public string Ae7qz5y
		{
			get => AeY8g;
			set
			{
				AeY8g = value;
				OnPropertyChanged("Ae7qz5y");
			}
		}

		void OnFirstItemSelect(SelectEventArgs<Item> args)
		{
			// A null event argument is ignored and leaves PickedDimension unchanged.
			if (args == null) { return; }
			PickedDimension = args.ItemData;
		}

		public string[] Ae4jJv { get; set; }

		void OnSecondItemSelect(SelectEventArgs<Item> args)
		{
			if (args == null) { return; }
			AeqjK = args.ItemData;
		}

		public string[] Ae8kx4y { get; set; }

		private int TimePeriodMode { get; set; }

		/// <summary>
		/// AeW9v1v, AeV5vw and Ae2qq8qy never end with all three true after one of them is switched
		/// on. For example, with start and end on, enabling duration turns start off. Enabling
		/// start while the other two are on turns duration off. Enabling end while the other two
		/// are on turns start off.
		/// </summary>
		public bool AeW9v1v
		{
			get => useStart;
			set
			{
				if (useStart != value)
				{
					useStart = value;
					OnPropertyChanged("AeW9v1v");
					if (value == true)
					{
						if (AeV5vw && Ae2qq8qy)
						{
							AeV5vw = false;
						}
					}
				}
			}
		}

		public bool AeV5vw
		{
			get => useDuration;
			set
			{
				if (useDuration != value)
				{
					useDuration = value;
					OnPropertyChanged("AeV5vw");
					if (value == true)
					{
						if (AeW9v1v && Ae2qq8qy)
						{
							AeW9v1v = false;
						}
					}
				}
			}
		}

		public bool Ae2qq8qy
		{
			get => useEnd;
			set
			{
				if (useEnd != value)
				{
					useEnd = value;
					OnPropertyChanged("Ae2qq8qy");
					if (value == true)
					{
						if (AeW9v1v && AeV5vw)
						{
							AeW9v1v = false;
						}
					}
				}
			}
		}

		/// <summary>
		/// Selection for one time period
		/// </summary>
		public string Ae3kGQ
		{
			get => presetRange;
			set
			{
				if (presetRange != value)
				{
					presetRange = value;
					OnPropertyChanged("Ae3kGQ");
				}
			}
		}
		public string AeJB6x1x
		{
			get => startMode;
			set
			{
				if (startMode != value)
				{
					startMode = value;
					OnPropertyChanged("AeJB6x1x");
				}
				// Unlike the other setters, this one switches start mode on even when the value is
				// unchanged, unless IsBusy is set.
				if (!IsBusy) { AeW9v1v = true; }
			}
		}
		public DateTime? AegQK
		{
			get => startOnDate;
			set
			{
				if (startOnDate != value)
				{
					startOnDate = value;
					OnPropertyChanged("AegQK");
					// A changed date sets AeJB6x1x to g[949], whose setter then switches start
					// mode on. While IsBusy is set, the date is only stored.
					if (!IsBusy) { AeJB6x1x = raldaDex.g[949]; }
				}
			}
		}
		public String AekQG
		{
			get => AeXQK;
			set
			{
				AeXQK = value;
				OnPropertyChanged("AekQG");
				// Every assignment raises PropertyChanged. Only a non-empty value, outside IsBusy,
				// switches the start mode to g[950].
				if (!IsBusy && !string.IsNullOrEmpty(value)) { AeJB6x1x = raldaDex.g[950]; }
			}
		}

		public String Ae2qbz5v
		{
			get => Aeq4x9gY;
			set
			{
				Aeq4x9gY = value;
				OnPropertyChanged("Ae2qbz5v");
				if (!IsBusy && !string.IsNullOrEmpty(value)) { AeJB6x1x = raldaDex.g[951]; }
			}
		}

		public String Aey3q0z
		{
			get => Ae9vKW;
			set
			{
				Ae9vKW = value;
				OnPropertyChanged("Aey3q0z");
				// A non-empty value switches duration mode on when IsBusy is false.
				if (!IsBusy && !string.IsNullOrEmpty(value)) { AeV5vw = true; }
			}
		}
		public String Ae8xK4q
		{
			get => Ae8jVQ;
			set
			{
				Ae8jVQ = value;
				OnPropertyChanged("Ae8xK4q");
				if (!IsBusy && !string.IsNullOrEmpty(value)) { AeV5vw = true; }
			}
		}
		public String AeXzGW
		{
			get => Ae5jYZJ;
			set
			{
				Ae5jYZJ = value;
				OnPropertyChanged("AeXzGW");
				// Any assignment outside IsBusy switches end mode on, including an empty value.
				if (!IsBusy) { Ae2qq8qy = true; }
			}
		}
		public DateTime? AeQqWx
		{
			get => Ae2gvY;
			set
			{
				Ae2gvY = value;
				OnPropertyChanged("AeQqWx");
				// With no equality check, every assignment chains through AeXzGW to g[954] and end
				// mode.
				if (!IsBusy) { AeXzGW = raldaDex.g[954]; }
			}
		}

		public String Aev6bg
		{
			get => Ae8k5b5k;
			set
			{
				Ae8k5b5k = value;
				OnPropertyChanged("Aev6bg");
				if (!IsBusy && !string.IsNullOrEmpty(value)) { AeXzGW = raldaDex.g[955]; }
			}
		}
		public String Ae0qGW4y
		{
			get => AeqyJy;
			set
			{
				AeqyJy = value;
				OnPropertyChanged("Ae0qGW4y");
				if (!IsBusy && !string.IsNullOrEmpty(value)) { AeXzGW = raldaDex.g[956]; }
			}
		}

		/// <summary>
		/// Load campaign ids for the selected account
		/// </summary>
		/// <param name="cts">CancellationTokenSource</param>
		/// <returns></returns>
		async Task<string> LoadCampaignsAsync(CancellationTokenSource cts)
		{
			if (cts.IsCancellationRequested) { return null; }
			// Clearing Aex3q1yW and AejG6zg drops the lists that depend on this one. Ae5jgvG
			// always starts with an AeVwG1k entry used as both key and text, even when Aexk5xG is
			// empty.
			Aex3q1yW.Clear();
			AejG6zg = null;
			Ae5jgvG.Clear();
			Ae5jgvG.Add(new Item(AeVwG1k, AeVwG1k));
			if (!string.IsNullOrEmpty(Aexk5xG))
			{
				var result = await Connector.Ae2wk(AccountName, Ae2x0yBX, Aexk5xG, cts);
				foreach (var key in result.Keys)
				{
					Ae5jgvG.Add(new Item(key, result[key]));
				}
			}
			return null;
		}
		public string AeqVYw
		{
			get => AeQ1x9wq;
			set
			{
				if (AeQ1x9wq != value)
				{
					AeQ1x9wq = value;
					OnPropertyChanged("AeqVYw");
				}
			}
		}

		/// <summary>
		/// Load ad group ids based on account and campaign id
		/// </summary>
		/// <param name="cts">CancellationTokenSource</param>
		/// <returns></returns>
		async Task<string> LoadAdGroupsAsync(CancellationTokenSource cts)
		{
			if (cts.IsCancellationRequested) { return null; }
			// Aex3q1yW always starts with the AeVwG1k entry. Ae5jgvG is left as it is, and
			// AccountName, Ae2x0yBX and Aexk5xG must already hold their final values.
			Aex3q1yW.Clear();
			Aex3q1yW.Add(new Item(AeVwG1k, AeVwG1k));
			if (!string.IsNullOrEmpty(AexyBq))
			{
				var result = await Connector.AeWx(AccountName, Ae2x0yBX, Aexk5xG, AexyBq, cts);
				foreach (var key in result.Keys)
				{
					Aex3q1yW.Add(new Item(key, result[key]));
				}
			}
			return null;
		}
	}
}
