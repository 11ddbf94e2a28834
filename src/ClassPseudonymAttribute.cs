/*
 * Gives a class extra short names that ClassActivatorPseudonymSerializer accepts in "_t"; the
 * attribute is repeatable.
 */
using System;

[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
public class ClassPseudonymAttribute : Attribute
{
	public readonly string name;

	public ClassPseudonymAttribute(string pName)
	{
		name = pName;
	}
}
