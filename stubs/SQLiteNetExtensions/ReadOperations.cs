// Stand-in for SQLiteNetExtensions.Extensions.ReadOperations (NuGet SQLiteNetExtensions): reads a
// row and fills its relationship properties from the related tables through the foreign keys.
using System.Collections;
using System.Reflection;
using SQLite;
using SQLiteNetExtensions.Attributes;

namespace SQLiteNetExtensions.Extensions;

public static class ReadOperations
{
    /// <summary>The row with the primary key and its children, or null when there is none.</summary>
    public static T FindWithChildren<T>(this SQLiteConnection conn, object pk, bool recursive = false) where T : new()
    {
        var element = conn.Find<T>(pk);
        if (element != null)
            conn.GetChildren(element, recursive);
        return element;
    }

    /// <summary>The row with the primary key and its children; throws when there is none.</summary>
    public static T GetWithChildren<T>(this SQLiteConnection conn, object pk, bool recursive = false) where T : new()
    {
        var element = conn.Get<T>(pk);
        conn.GetChildren(element, recursive);
        return element;
    }

    /// <summary>
    /// Fills every relationship property of the element. With recursive, the related objects of a
    /// relationship marked CascadeRead get theirs too.
    /// </summary>
    public static void GetChildren(this SQLiteConnection conn, object element, bool recursive = false)
    {
        foreach (var property in element.GetType().GetProperties())
        {
            var relationship = property.GetCustomAttribute<RelationshipAttribute>(true);
            if (relationship == null)
                continue;

            var related = relationship is OneToManyAttribute
                ? LoadOneToMany(conn, element, property, relationship)
                : LoadOneToOne(conn, element, property, relationship);

            if (recursive && relationship.CascadeOperations.HasFlag(CascadeOperation.CascadeRead))
                foreach (var child in related)
                    conn.GetChildren(child, true);
        }
    }

    static List<object> LoadOneToMany(SQLiteConnection conn, object element, PropertyInfo property, RelationshipAttribute relationship)
    {
        var childType = property.PropertyType.GetGenericArguments()[0];
        var foreignKey = FindForeignKey(childType, relationship.ForeignKey, element.GetType());
        var childMap = conn.GetMapping(childType);
        var column = childMap.FindColumnWithPropertyName(foreignKey.Name).Name;
        var pk = conn.GetMapping(element.GetType()).PK.GetValue(element);

        var children = conn.Query(childMap, $"select * from \"{childMap.TableName}\" where \"{column}\" = ?", pk);
        var list = (IList)Activator.CreateInstance(property.PropertyType);
        foreach (var child in children)
            list.Add(child);
        property.SetValue(element, list);
        return children;
    }

    static List<object> LoadOneToOne(SQLiteConnection conn, object element, PropertyInfo property, RelationshipAttribute relationship)
    {
        var targetType = property.PropertyType;
        var targetMap = conn.GetMapping(targetType);
        object target;

        // The key is on this row (it holds the target's primary key) or on the target's row.
        var ownKey = FindForeignKey(element.GetType(), relationship.ForeignKey, targetType, required: false);
        if (ownKey != null)
        {
            target = conn.Find(ownKey.GetValue(element), targetMap);
        }
        else
        {
            var inverseKey = FindForeignKey(targetType, null, element.GetType());
            var column = targetMap.FindColumnWithPropertyName(inverseKey.Name).Name;
            var pk = conn.GetMapping(element.GetType()).PK.GetValue(element);
            target = conn.Query(targetMap, $"select * from \"{targetMap.TableName}\" where \"{column}\" = ? limit 1", pk)
                .FirstOrDefault();
        }
        property.SetValue(element, target);
        return target == null ? new List<object>() : new List<object> { target };
    }

    // The property of type holding the key: the one named, else the one marked ForeignKey(foreignType).
    static PropertyInfo FindForeignKey(Type type, string name, Type foreignType, bool required = true)
    {
        var property = name != null
            ? type.GetProperty(name)
            : type.GetProperties().FirstOrDefault(p =>
                p.GetCustomAttribute<ForeignKeyAttribute>(true)?.ForeignType.IsAssignableFrom(foreignType) == true);
        if (property == null && required)
            throw new InvalidOperationException($"{type.Name} has no foreign key to {foreignType.Name}.");
        return property;
    }
}
