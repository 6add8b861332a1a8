/*
 * A property attribute that carries a display label and an optional integer order, and can be
 * applied to enums or fields.
 */
using System;
using UnityEngine;

[AttributeUsage(AttributeTargets.Enum |AttributeTargets.Field)]
public class EnumLabelAttribute : PropertyAttribute {
	public string label;
	public int[] order;

	public EnumLabelAttribute(string label) {
		this.label = label;
		// An empty array instead of null lets readers loop over order without checking it first.
		this.order = new int[0];
	}
	
	/// <summary>
	/// A call with only a label binds to the first constructor, because C# prefers it over the
	/// params form when no extra arguments are given.
	/// </summary>
	public EnumLabelAttribute(string label, params int[] order) {
		this.label = label;
		this.order = order;
	}
}
