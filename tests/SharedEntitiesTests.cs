/*
 * Checks small rules of the shared classes: NameValue's Value as the first element of Values, how
 * StateParametersForm orders and shows itself, and the copy that StateParametersTemplateItem.Clone
 * makes.
 */
using System;
using SharedEntities.DataPager;
using SharedEntities.StateParams;
using Xunit;

// The rules in 007's small classes.
public class SharedEntitiesTests
{
	[Fact]
	public void NameValueValueIsTheFirstOfItsValues()
	{
		var p = new NameValue();
		Assert.Null(p.Value);
		p.Values = new object[] { 1, 2, 3 };
		// Setting Value replaces element 0 and leaves the other elements as they were.
		p.Value = 7;
		Assert.Equal(new object[] { 7, 2, 3 }, p.Values);
		p.Values = new object[0];
		// On an empty array, setting Value makes a one-element array.
		p.Value = "x";
		Assert.Equal(new object[] { "x" }, p.Values);
	}

	[Fact]
	public void StateParametersFormsOrderByIdThenVersion()
	{
		Guid a = new Guid("00000000-0000-0000-0000-000000000001"), b = new Guid("00000000-0000-0000-0000-000000000002");
		var forms = new[] { new StateParametersForm(b, 1), new StateParametersForm(a, 2), new StateParametersForm(a, 1) };
		// Array.Sort uses CompareTo, which orders by ID first and then by Version, giving (a,1),
		// (a,2), (b,1).
		Array.Sort(forms);
		Assert.Equal(new[] { a + "1", a + "2", b + "1" }, Array.ConvertAll(forms, f => f.ID + f.Version.ToString()));
		Assert.Equal(0, forms[0].CompareTo((object)new StateParametersForm(a, 1)));
		// Comparing with an object of another type gives -1 instead of throwing.
		Assert.Equal(-1, forms[0].CompareTo("форма"));
		forms[0].Name = "Бюджет";
		// ToString is the Name followed by ", Версия " and the version number.
		Assert.Equal("Бюджет, Версия 1", forms[0].ToString());
	}

	[Fact]
	public void TemplateItemCloneCopiesEveryPart()
	{
		var item = new StateParametersTemplateItem("B2", "0", Guid.NewGuid()) { Value = "5" };
		var clone = item.Clone();
		// Clone returns a new object whose four parts equal those of the original.
		Assert.NotSame(item, clone);
		Assert.Equal(new object[] { "B2", "0", item.ID, "5" }, new object[] { clone.Position, clone.DefaultValue, clone.ID, clone.Value });
	}
}
