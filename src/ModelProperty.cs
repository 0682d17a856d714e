/*
 * Holds typed, named property values in a shape XmlSerializer can write. ModelProperty carries a
 * group and a name, and each subclass adds a Value field of one type. ModelProperty.Create
 * inspects the runtime type of a boxed value and passes it to the matching subclass's Create.
 * ModelPropertyCollection keeps each result paired with a lookup name in a plain list.
 */
using System;
using System.Linq;
using System.Xml.Serialization;

namespace InventorToRFA
{
  /// <summary>
  /// Names need not be unique: Add(name, property) appends without checking, and ContainsKey scans
  /// the whole list using ordinal, case-sensitive string equality.
  /// </summary>
  public class ModelPropertyCollection : System.Collections.Generic.List<ModelPropertyWithName>
  {
    public void Add(string name, ModelProperty property)
    {
      this.Add(new ModelPropertyWithName()
      {
        Name = name,
        ModelProperty = property
      });
    }

    public bool ContainsKey(string name)
    {
      return this.Any(mpn => mpn.Name == name);
    }
  }

  public class ModelPropertyWithName
  {
    public string Name;
    public ModelProperty ModelProperty;
  }

  /// <summary>
  /// The XmlInclude list lets XmlSerializer recognize these subclasses where a member is typed as
  /// ModelProperty, marking them with xsi:type; a subclass missing from the list fails when
  /// serialized through the base type.
  /// </summary>
  [XmlInclude(typeof(ModelPropertyInt))]
  [XmlInclude(typeof(ModelPropertyDouble))]
  [XmlInclude(typeof(ModelPropertyDecimal))]
  [XmlInclude(typeof(ModelPropertyEnum))]
  [XmlInclude(typeof(ModelPropertyBool))]
  [XmlInclude(typeof(ModelPropertyParameter))]
  [XmlInclude(typeof(ModelPropertyString))]
  [XmlInclude(typeof(ModelPropertyDateTime))]
  public class ModelProperty
  {
    public string GroupName { get; set; }
    public string Name { get; set; }

    /// <summary>
    /// Returns null for a null value and for any type without a case, such as float or long.
    /// Matching uses the runtime type, so an enum boxed as its enum type does not match int and
    /// also yields null, which means ModelPropertyEnum is never produced here.
    /// </summary>
    public static ModelProperty Create(string groupName, string name, object value)
    {
      switch (value)
      {
        case int integerValue:
          return ModelPropertyInt.Create(groupName, name, integerValue);
        case double doubleValue:
          return ModelPropertyDouble.Create(groupName, name, doubleValue);
        case decimal decimalValue:
          return ModelPropertyDecimal.Create(groupName, name, decimalValue);
        case bool boolValue:
          return ModelPropertyBool.Create(groupName, name, boolValue);
        case Parameter parameter:
          return ModelPropertyParameter.Create(groupName, name, parameter);
        case string stringValue:
          return ModelPropertyString.Create(groupName, name, stringValue);
        case DateTime dateTimeValue:
          return ModelPropertyDateTime.Create(groupName, name, dateTimeValue);
        default:
          return null;
      }
    }
  }

  public class ModelPropertyInt : ModelProperty
  {
    public int Value;

    public static ModelProperty Create(string groupName, string name, int value)
    {
      return new ModelPropertyInt
      {
        GroupName = groupName,
        Name = name,
        Value = value
      };
    }
  }

  public class ModelPropertyDouble : ModelProperty
  {
    public double Value;

    public static ModelProperty Create(string groupName, string name, double value)
    {
      return new ModelPropertyDouble
      {
        GroupName = groupName,
        Name = name,
        Value = value
      };
    }
  }

  public class ModelPropertyDecimal : ModelProperty
  {
    public decimal Value;

    public static ModelProperty Create(string groupName, string name, decimal value)
    {
      return new ModelPropertyDecimal
      {
        GroupName = groupName,
        Name = name,
        Value = value
      };
    }
  }

  /// <summary>
  /// Keeps only the enum's numeric value as an int; the enum type itself is not recorded.
  /// </summary>
  public class ModelPropertyEnum : ModelProperty
  {
    public int Value;

    public static ModelProperty Create(string groupName, string name, int value)
    {
      return new ModelPropertyEnum
      {
        GroupName = groupName,
        Name = name,
        Value = value
      };
    }
  }

  public class ModelPropertyBool : ModelProperty
  {
    public bool Value;

    public static ModelProperty Create(string groupName, string name, bool value)
    {
      return new ModelPropertyBool
      {
        GroupName = groupName,
        Name = name,
        Value = value
      };
    }
  }

  /// <summary>
  /// Holds a reference to the Parameter, not a copy, so later changes to that Parameter show
  /// through here.
  /// </summary>
  public class ModelPropertyParameter : ModelProperty
  {
    public Parameter Value;

    public static ModelProperty Create(string groupName, string name, Parameter value)
    {
      return new ModelPropertyParameter()
      {
        GroupName = groupName,
        Name = name,
        Value = value
      };
    }
  }

  public class ModelPropertyString : ModelProperty
  {
    public string Value;

    public static ModelProperty Create(string groupName, string name, string value)
    {
      return new ModelPropertyString
      {
        GroupName = groupName,
        Name = name,
        Value = value
      };
    }
  }

  public class ModelPropertyDateTime : ModelProperty
  {
    public DateTime Value;

    public static ModelProperty Create(string groupName, string name, DateTime value)
    {
      return new ModelPropertyDateTime
      {
        GroupName = groupName,
        Name = name,
        Value = value
      };
    }
  }
}
