// Stand-in for SQLiteNetExtensions.Attributes (NuGet SQLiteNetExtensions): foreign keys and the
// relationships loaded through them. Relationship properties are ignored by sqlite-net (they are
// not columns); a foreign key is an indexed column.
using SQLite;

namespace SQLiteNetExtensions.Attributes;

[Flags]
public enum CascadeOperation
{
    None = 0,
    /// <summary>Recursive reads go on into the related objects.</summary>
    CascadeRead = 1,
    /// <summary>Every cascade this stand-in performs (reading).</summary>
    All = CascadeRead,
}

[AttributeUsage(AttributeTargets.Property)]
public class ForeignKeyAttribute : IndexedAttribute
{
    public ForeignKeyAttribute(Type foreignType) => ForeignType = foreignType;

    /// <summary>The table whose primary key this column holds.</summary>
    public Type ForeignType { get; }
}

[AttributeUsage(AttributeTargets.Property)]
public abstract class RelationshipAttribute : IgnoreAttribute
{
    protected RelationshipAttribute(string foreignKey) => ForeignKey = foreignKey;

    /// <summary>The foreign key property's name; null finds it by its ForeignKey type.</summary>
    public string ForeignKey { get; }

    public CascadeOperation CascadeOperations { get; set; }
}

/// <summary>A list of the rows of another table whose foreign key holds this row's primary key.</summary>
public class OneToManyAttribute : RelationshipAttribute
{
    /// <param name="inverseForeignKey">The foreign key property of the child table.</param>
    public OneToManyAttribute(string inverseForeignKey = null) : base(inverseForeignKey) { }
}

/// <summary>One row of another table, found through a foreign key on either side.</summary>
public class OneToOneAttribute : RelationshipAttribute
{
    public OneToOneAttribute(string foreignKey = null) : base(foreignKey) { }
}
