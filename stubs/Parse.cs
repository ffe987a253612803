// Stand-in for the Parse SDK: objects are saved to and queried from in-memory tables; tasks complete at once.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace Parse
{
	public class ParseObject
	{
		/// <summary>Saved objects per class name.</summary>
		static Dictionary<string, List<ParseObject>> Tables = new Dictionary<string, List<ParseObject>>();

		readonly string className;
		readonly Dictionary<string, object> data = new Dictionary<string, object>();

		public ParseObject(string className) { this.className = className; }

		public object this[string key] { get { return data[key]; } set { data[key] = value; } }

		internal object Value(string key) { object v; data.TryGetValue(key, out v); return v; }

		/// <summary>
		/// Unlike Parse, saving assigns no objectId or createdAt.
		/// </summary>
		public Task SaveAsync()
		{
			List<ParseObject> rows;
			if (!Tables.TryGetValue(className, out rows))
				Tables[className] = rows = new List<ParseObject>();
			if (!rows.Contains(this))
				rows.Add(this);
			return Task.CompletedTask;
		}

		/// <summary>
		/// Without Limit all matches come back, where Parse caps a query at 100.
		/// </summary>
		public static ParseQuery<ParseObject> GetQuery(string className)
		{
			return new ParseQuery<ParseObject>(() => Tables.TryGetValue(className, out var rows) ? rows.ToList() : new List<ParseObject>());
		}
	}

	public class ParseQuery<T> where T : ParseObject
	{
		readonly Func<IEnumerable<T>> rows;

		internal ParseQuery(Func<IEnumerable<T>> rows) { this.rows = rows; }

		public ParseQuery<T> WhereEqualTo(string key, object value) { return new ParseQuery<T>(() => rows().Where(o => Equals(o.Value(key), value))); }
		public ParseQuery<T> OrderByDescending(string key) { return new ParseQuery<T>(() => rows().OrderByDescending(o => o.Value(key), Comparer<object>.Default)); }
		public ParseQuery<T> Limit(int count) { return new ParseQuery<T>(() => rows().Take(count)); }
		public Task<IEnumerable<T>> FindAsync() { return Task.FromResult<IEnumerable<T>>(rows().ToList()); }
	}
}
