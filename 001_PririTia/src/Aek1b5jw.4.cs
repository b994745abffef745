using ExcelDna.Integration;
using ExcelDna.Integration.CustomUI;
using Microsoft.Win32;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Dynamic;
using System.IO.Compression;
using System.Linq;
using System.Text.Json;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace PririTia
{
	public partial class Aek1b5jw : INotifyPropertyChanged
	{
		// AI Properties
		public ObservableCollection<string> Ae5jw8w
		{
			get => AeQwG;
			set
			{
				// There is no equality check here, so assigning the same collection still raises a
				// change.
				AeQwG = value;
				OnPropertyChanged(nameof(Ae5jw8w));
			}
		}
		// Tracks the currently selected model name in the models dropdown
		public string AeG6z
		{
			get => AebZ;
			set
			{
				// The equality check stops bindings from receiving redundant change events.
				if (AebZ != value)
				{
					AebZ = value;
					OnPropertyChanged(nameof(AeG6z));
				}
			}
		}
		
		public string Ae9x1vX  // Last response
		{
			// The getter never returns null, so callers can use string methods on it directly.
			get => Aej2vq ?? string.Empty;
			set
			{
				if (Aej2vq != value)
				{
					Aej2vq = value;
					OnPropertyChanged(nameof(Ae9x1vX));
				}
			}
		}
		public string AeYv  // Last status message
		{
			get => Ae5q5jX ?? string.Empty;
			set
			{
				if (Ae5q5jX != value)
				{
					Ae5q5jX = value;
					OnPropertyChanged(nameof(AeYv));
				}
			}
		}

		// Color property for dynamic color assignment
		public Brush Ae4jW
		{
			get => AeB8q;
			set
			{
				if (AeB8q != value)
				{
					AeB8q = value;
					OnPropertyChanged(nameof(Ae4jW));
				}
			}
		}

		public bool AeX4y
		{
			get => AeJx;
			set
			{
				if (AeJx != value)
				{
					AeJx = value;
					OnPropertyChanged(nameof(AeX4y));
				}
			}
		}

		// Model editing state
		public bool AeJ8y
		{
			get => Ae1q4v;
			set
			{
				if (Ae1q4v != value)
				{
					Ae1q4v = value;
					OnPropertyChanged(nameof(AeJ8y));
				}
			}
		}

		/// <summary>
		/// Updates the models list and sets the selected model
		/// </summary>
		internal void AeqkQ(string selectedModel)
		{
			// Clear the collection first
			Ae5jw8w.Clear();
			
			// Add the default entry at the first index
			Ae5jw8w.Add(Aej7gqg);
			
			// Get the names of the models
			List<string> modelNames = new List<string>();
			List<string> sourceModels = Ae3jv1v2y.Ae1q1qqw();
			
			foreach (string model in sourceModels)
			{
				modelNames.Add(model);
			}
			
			// Add the remaining models after the first item
			foreach (string model in modelNames)
			{
				Ae5jw8w.Add(model);
			}
			
			// Only names from the source list count as a valid selection. The default entry at
			// index 0 is never selected here, and an unknown name sets null, which clears the
			// drop-down.
			if (sourceModels.Contains(selectedModel))
			{
				AeG6z = selectedModel;
			}
			else
			{
				AeG6z = null;
			}
		}

		public bool AeQXbZ(object tag)
		{
			return true;
		}

		internal void Ae1kgk(string value)
		{
			// Both the response and the status get the same value, so the status line and the
			// response row are coloured from the same text.
			Ae9x1vX = value;
			AeYv = value;
			
			// Branch order matters. A value that starts with '!' is OrangeRed even if it also
			// equals AevJBV, and Gold applies only when no prefix rule matched first.
			if (string.IsNullOrEmpty(value))
			{
				Ae4jW = Brushes.Gainsboro;
			}
			else if (value.StartsWith(char.ToString('!')))
			{
				Ae4jW = Brushes.OrangeRed;
			}
			else if (value.StartsWith(raldaDex.g[103]))
			{
				Ae4jW = Brushes.LightBlue;
			}
			else if (value.Equals(AevJBV))
			{
				Ae4jW = Brushes.Gold; // Highlighted state
			}
			else
			{
				Ae4jW = Brushes.Gainsboro;
			}
		}

		public virtual void OnPropertyChanged(string propertyName)
		{
			PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
		}

		public event PropertyChangedEventHandler PropertyChanged;

		private void AeJ()
		{
			try
			{
				// Unselect the selected items that come before Ae5y1zZ
				for (int index = 0; index < AeQZz2k.Count; index++)
				{
					if (AeQZz2k[index].IsSelected)
					{
						// Rows before Ae5y1zZ cannot stay selected. Rows at or after it are left
						// as they are.
						if (index < Ae5y1zZ)
						{
							AeQZz2k[index].IsSelected = false;
						}
					}
				}
			}
			catch
			{
			}
		}

		/// <summary>
		/// Rebuilds the list of items from the saved data
		/// </summary>
		internal void Aey3j()
		{
			try
			{
				AeQZz2k.Clear();

				for (int index = 0; index < AeJYb8y.Count; index++)
				{
					// The first element of each saved entry is the display name.
					string name = AeJYb8y[index][0];
					
					// Remove "FUNCTION " prefix if present (case-insensitive)
					if (name.StartsWith("FUNCTION ", StringComparison.OrdinalIgnoreCase))
					{
						// The match ignores case, so both "FUNCTION Foo" and "function Foo" become
						// "Foo".
						name = name.Substring(9); // "FUNCTION ".Length = 9
					}

					AeQZz2k.Add(new AeJ4gW8j(name, false, raldaDex.g[107]));
				}
				
				// Do not let default state be highlighted, since not clickable
				if (AeQZz2k.Count > 0)
				{
					// Row 0 is forced unselected even though every new row already starts
					// unselected.
					AeQZz2k[0].IsSelected = false;
				}
			}
			catch
			{
			}
		}

		/// <summary>
		/// Incremental update
		/// </summary>
		internal void AeX()
		{
			try
			{
				// Check if a full rebuild is required (fewer AeJYb8y items than displayed)
				if (AeQZz2k.Count > AeJYb8y.Count)
				{
					AeQZz2k.Clear();
				}

				for (int index = 0; index < AeJYb8y.Count; index++)
				{
					string name = AeJYb8y[index][0];

					// Remove "FUNCTION " prefix if present
					if (name.StartsWith("FUNCTION ", StringComparison.OrdinalIgnoreCase))
					{
						name = name.Substring(9);
					}

					// Rows that already exist keep their selection and background, and only their
					// name changes. Appending happens only past the current end.
					if (AeQZz2k.Count <= index)
					{
						// Row just added (item appended)
						AeQZz2k.Add(new AeJ4gW8j(name, false, raldaDex.g[107]));
					}
					else
					{
						if (AeQZz2k[index].Name != name)
						{
							AeQZz2k[index].Name = name; // update name
						}
					}
				}
			}
			catch
			{
			}
		}

		internal void Ae8qZ()
		{
			try
			{
				// Iterate over all to set IsSelected to false
				for (int index = 0; index < AeQZz2k.Count; index++)
				{
					if (AeQZz2k[index].IsSelected)
					{
						AeQZz2k[index].IsSelected = false; // fire property change
					}
				}
			}
			catch
			{
				// Continue to update colors even if selection clearing fails
			}

			// Backgrounds are recomputed even if clearing threw, so the colours stay in step with
			// whatever selection survived.
			AeZ();
		}

		internal void AeZ()
		{
			try
			{
				bool anySelected = false;

				for (int index = 0; index < AeQZz2k.Count; index++)
				{
					string currentBackground = AeQZz2k[index].Background;
					string newBackground = raldaDex.g[107];

					// Determine the appropriate background first
					if (AeQZz2k[index].IsSelected)
					{
						// Selection takes precedence over the position-based colours, so a
						// selected response row shows the selected colour instead of its status
						// colour.
						newBackground = raldaDex.g[149]; // Mark as selected, also used in button state logic
						anySelected = true;
					}
					else if (index < Ae5y1zZ)
					{
						newBackground = raldaDex.g[150];
					}
					else if (index == Ae5y1zZ)
					{
						// Response row - color based on status
						if (string.IsNullOrEmpty(Ae9x1vX))
						{
							// These branches mirror the status rules in Ae1kgk, without a separate
							// case for the highlighted value.
							newBackground = raldaDex.g[151];
						}
						else if (Ae9x1vX.StartsWith(char.ToString('!')))
						{
							newBackground = raldaDex.g[152];
						}
						else if (Ae9x1vX.StartsWith(raldaDex.g[103]))
						{
							newBackground = raldaDex.g[153];
						}
						else
						{
							newBackground = raldaDex.g[151];
						}
					}

					// Set background property
					if (currentBackground != newBackground)
					{
						AeQZz2k[index].Background = newBackground;
					}
				}

				// AeX4y raises its event only when it flips, so repeated refreshes with the same
				// selection stay quiet.
				AeX4y = anySelected; // fire button state event
			}
			catch
			{
			}
		}

		private int Ae3b()
		{
			// -1 is returned when nothing is selected or the scan throws.
			int selectedIndex = -1;

			try
			{
				// Find the first selected item
				for (int index = 0; index < AeQZz2k.Count; index++)
				{
					if (AeQZz2k[index].IsSelected)
					{
						selectedIndex = index;
						break;
					}
				}
			}
			catch
			{
				// Ignore errors and return default values
			}

			return selectedIndex;
		}

		internal int AeY()
		{
			int selectedIndex = -1;
			
			try
			{
				// The search starts after Ae5y1zZ, so selections at or before it are ignored. It
				// returns -1 when none is found.
				for (int index = Ae5y1zZ + 1; index < AeQZz2k.Count; index++)
				{
					if (AeQZz2k[index].IsSelected)
					{
						selectedIndex = index;
						break;
					}
				}
			}
			catch
			{
			}

			return selectedIndex;
		}

		private List<int> AeQQ()
		{
			List<int> selectedIndices = new List<int>();

			// There is no try here, unlike the other scans, so an exception reaches the caller.
			for (int index = 0; index < AeQZz2k.Count; index++)
			{
				if (AeQZz2k[index].IsSelected)
				{
					selectedIndices.Add(index);
				}
			}
			return selectedIndices; // returns all selected indices
		}
	}
}
