using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;

/// <summary>Starts each test as a new run of the game: the static state of the game and the stand-ins
/// goes back to how the process began, then the splash scene loads.</summary>
public static class Fresh
{
	static Dictionary<FieldInfo, object> first;

	public static void Start()
	{
		var fields = new[] { typeof(MenuPage).Assembly, typeof(GameObject).Assembly }.SelectMany(a => a.GetTypes())
			.Where(t => !t.IsGenericTypeDefinition)
			.SelectMany(t => t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
			.Where(f => !f.IsLiteral && !f.IsInitOnly);
		if (first == null) first = fields.ToDictionary(f => f, f => f.GetValue(null));
		foreach (var p in first)
		{
			if (p.Value is IList l && !(p.Value is Array)) l.Clear();
			else if (p.Value is IDictionary d) d.Clear();
			else if (p.Value == null || p.Value is string || p.Value.GetType().IsValueType || p.Value is Delegate) p.Key.SetValue(null, p.Value);
		}
		Scenes.Start();
	}
}
