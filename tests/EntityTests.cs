/*
 * Tests of the entity base behaviour: change notification when a property is set, how a change to
 * a list item reaches the list's parent, and a data-contract round trip of a derived entity
 * through a serializer made for the base type.
 */
using System.IO;
using System.Runtime.Serialization;
using BusinessObjects;
using Xunit;

// The business entities (007's BusinessObjects) on BaseEntity.
public class EntityTests
{
	[Fact]
	public void SettingAPropertyRaisesPropertyChanged()
	{
		var e = new ChangeLog();
		string name = null;
		e.PropertyChanged += (s, a) => name = a.PropertyName;
		e.Sender = "x";
		Assert.Equal("Sender", name);
	}

	[Fact]
	public void ChangeOfAListedEntityReachesTheListsParent()
	{
		var parent = new Departments();
		var list = new TypedList<Person_Allergie>();
		list.ParentObject = parent;
		var item = new Person_Allergie();
		list.Add(item);
		string name = null;
		parent.PropertyChanged += (s, a) => name = a.PropertyName;
		item.Allergie = "пенициллин";
		// The parent raises PropertyChanged with an empty property name, not "Allergie", when an
		// item in its list changes.
		Assert.Equal("", name);
	}

	[Fact]
	public void EntityRoundTripsTypedAsBaseEntity()
	{
		var s = new DataContractSerializer(typeof(BaseEntity));
		var m = new MemoryStream();
		s.WriteObject(m, new Dict_Organizations { Code = 7, Value = "Поликлиника" });
		m.Position = 0;
		// The derived runtime type comes back, so the serializer built for BaseEntity knows
		// Dict_Organizations as a known type.
		var back = Assert.IsType<Dict_Organizations>(s.ReadObject(m));
		Assert.Equal(7, back.Code);
		Assert.Equal("Поликлиника", back.Value);
	}
}
