using System;
using System.Linq;
using AttributesCodeInjector.AttsException;
using AttsInjectorHelper;

namespace ReflectionHelper
{
    [MefLogger]
    public static class ReflectionHelperTool
    {
        [CatchAllExceptionHandling]
        [MefLogger]
        public static void SetPropertyValue(object target, string propertyName, object propertyValue)
        {
            // The lookup uses the runtime type of target, so public properties declared on a
            // derived class are found even when the caller holds a base-typed reference.
            Type type = target.GetType();
            System.Reflection.PropertyInfo propertyInfo = type.GetProperty(propertyName);
            // The null index argument means a non-indexed property. If no public property has that
            // exact name, propertyInfo is null and this call throws.
            propertyInfo.SetValue(target, propertyValue, null);
        }

        [CatchAllExceptionHandling]
        [MefLogger]
        public static object GetPropertyValue(object target, string propertyName)
        {
            object propertyValue = null;

            Type type = target.GetType();
            System.Reflection.PropertyInfo propertyInfo = type.GetProperty(propertyName);
            propertyValue = propertyInfo.GetValue(target, null);

            return propertyValue;
        }

        [CatchAllExceptionHandling]
        [MefLogger]
        public static bool DoesPropertyNameExist(object target, string propertyName)
        {
            bool isValid = false;

            Type type = target.GetType();
            System.Reflection.PropertyInfo[] propertyInfoArray = type.GetProperties();
            // Name matching is case-sensitive, so "name" does not match "Name". Unlike
            // GetProperty, several properties with the same name still just yield true.
            isValid = propertyInfoArray.Any(propertyInfo => propertyInfo.Name == propertyName);

            return isValid;
        }
    }
}
