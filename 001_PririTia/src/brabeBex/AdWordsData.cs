/*
 * Holds property bags for accounts, report requests, jobs and field metadata; none of the classes
 * validates or converts what is assigned.
 */
using System.Collections.Generic;

namespace PririTia.brabeBex {
	internal class AdWordsAccount {
		internal string id {
			get;
			set;
		}
		internal string Name {
			get;
			set;
		}
		internal string Json {
			get;
			set;
		}
		internal string Currency {
			get;
			set;
		}
		internal string TimeZone {
			get;
			set;
		}
		internal string Status {
			get;
			set;
		}
		internal string ParentId {
			get;
			set;
		}
	}
	/// <summary>
	/// Dates are kept as strings, and Fields has no initializer, so it stays null until assigned.
	/// </summary>
	internal class AdWordsReportRequest {
		internal string CustomerId {
			get;
			set;
		}
		internal string ReportType {
			get;
			set;
		}
		internal string DateRange {
			get;
			set;
		}
		internal string StartDate {
			get;
			set;
		}
		internal string EndDate {
			get;
			set;
		}
		internal List<string> Fields {
			get;
			set;
		}
		internal string Predicates {
			get;
			set;
		}
		internal string Options {
			get;
			set;
		}
	}
	/// <summary>
	/// Status, Url and Message are independent strings; nothing here ties one to another.
	/// </summary>
	internal class AdWordsJob {
		internal string JobId {
			get;
			set;
		}
		internal string Json {
			get;
			set;
		}
		internal string Status {
			get;
			set;
		}
		internal string Url {
			get;
			set;
		}
		internal string Message {
			get;
			set;
		}
	}
	/// <summary>
	/// Each list and the dictionary start empty, so callers can add items or enumerate without a
	/// null check unless a property is set to null.
	/// </summary>
	internal class AdWordsFieldInfo {
		internal string ResourceName {
			get;
			set;
		}
		internal string name {
			get;
			set;
		}
		internal string Category {
			get;
			set;
		}
		internal string DataType {
			get;
			set;
		}
		internal string TypeUrl {
			get;
			set;
		}
		internal string Description {
			get;
			set;
		}
		internal bool Selectable {
			get;
			set;
		}
		internal bool Filterable {
			get;
			set;
		}
		internal bool Sortable {
			get;
			set;
		}
		internal bool Repeated {
			get;
			set;
		}
		internal List<string> AttributeResources {
			get;
			set;
		} = new List<string>();

		internal List<string> Metrics {
			get;
			set;
		} = new List<string>();

		internal List<string> Segments {
			get;
			set;
		} = new List<string>();

		internal List<string> SelectableWith {
			get;
			set;
		} = new List<string>();

		internal List<string> EnumValues {
			get;
			set;
		} = new List<string>();

		internal List<string> CompatibleFields {
			get;
			set;
		} = new List<string>();

		internal List<string> IncompatibleFields {
			get;
			set;
		} = new List<string>();

		internal List<string> RelatedFields {
			get;
			set;
		} = new List<string>();

		/// <summary>
		/// Maps a resource name to a list of field names; entries and their lists must be created
		/// by the caller.
		/// </summary>
		internal Dictionary<string, List<string>> FieldsByResource {
			get;
			set;
		} = new Dictionary<string, List<string>>();
	}
}
