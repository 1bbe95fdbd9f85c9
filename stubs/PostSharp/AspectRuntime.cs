// Stand-in for PostSharp's woven code at run time. The weaver in Fody/ (PostSharp.Fody) moves the body
// of every method that carries aspects into a private method and makes the method call Invoke below,
// which finds the method's aspects by reflection and runs their advice around that body.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.ExceptionServices;
using PostSharp.Aspects.Advices;

namespace PostSharp.Aspects
{
    /// <summary>
    /// The runtime entry of every woven method.
    /// </summary>
    public static class AspectRuntime
    {
        private const BindingFlags AllMembers = BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Static |
                                                BindingFlags.Public | BindingFlags.NonPublic;

        private static readonly Dictionary<MethodBase, Lazy<MethodLevelAspect[]>> _prototypes =
            new Dictionary<MethodBase, Lazy<MethodLevelAspect[]>>();

        private static readonly ConditionalWeakTable<object, Dictionary<MethodBase, MethodLevelAspect[]>> _instanceAspects =
            new ConditionalWeakTable<object, Dictionary<MethodBase, MethodLevelAspect[]>>();

        /// <summary>The scope of the aspect copies of static methods.</summary>
        private static readonly object _staticScope = new object();

        private static readonly MethodInfo _bindProperty =
            typeof(AspectRuntime).GetMethod("BindProperty", BindingFlags.Static | BindingFlags.NonPublic);

        /// <summary>
        /// Runs the aspects of <paramref name="method"/> around <paramref name="body"/>, the method's own
        /// code. Ref and out values are left in <paramref name="arguments"/> for the caller to copy back.
        /// </summary>
        /// <returns>The method's result; its type's default when no aspect or body gave one.</returns>
        public static object Invoke(object instance, MethodBase method, MethodBase body, object[] arguments)
        {
            var aspects = GetAspects(instance, method);
            var result = Run(aspects, 0, instance, method, body, new Arguments(arguments));

            var returnType = ((MethodInfo)method).ReturnType;
            if (result == null && returnType.IsValueType && returnType != typeof(void))
            {
                result = Activator.CreateInstance(returnType);
            }

            return result;
        }

        #region Advice

        /// <summary>
        /// Runs the aspect at <paramref name="index"/> around the aspects after it; past the last one, the body.
        /// </summary>
        private static object Run(MethodLevelAspect[] aspects, int index, object instance, MethodBase method,
                                  MethodBase body, Arguments arguments)
        {
            if (index == aspects.Length)
            {
                try
                {
                    return body.Invoke(instance, arguments.Values);
                }
                catch (TargetInvocationException exception)
                {
                    // the body's exception goes on as itself
                    ExceptionDispatchInfo.Capture(exception.InnerException).Throw();
                    throw;
                }
            }

            var interception = aspects[index] as MethodInterceptionAspect;
            if (interception != null)
            {
                var interceptionArgs = new MethodInterceptionArgs(instance, arguments,
                    current => Run(aspects, index + 1, instance, method, body, current)) { Method = method };
                interception.OnInvoke(interceptionArgs);
                return interceptionArgs.ReturnValue;
            }

            var boundary = aspects[index] as OnMethodBoundaryAspect;
            var args = new MethodExecutionArgs(instance, arguments) { Method = method };
            if (boundary != null)
            {
                boundary.OnEntry(args);
                if (args.FlowBehavior == FlowBehavior.Return)
                {
                    return args.ReturnValue;
                }
            }

            try
            {
                args.ReturnValue = Run(aspects, index + 1, instance, method, body, arguments);
                if (boundary != null)
                {
                    boundary.OnSuccess(args);
                }
            }
            catch (Exception exception)
            {
                args.Exception = exception;
                args.FlowBehavior = FlowBehavior.Default;
                if (boundary != null)
                {
                    boundary.OnException(args);
                }
                else
                {
                    ((OnExceptionAspect)aspects[index]).OnException(args);
                }

                switch (args.FlowBehavior)
                {
                    case FlowBehavior.Continue:
                    case FlowBehavior.Return:
                        break;
                    case FlowBehavior.ThrowException:
                        throw args.Exception;
                    default:
                        throw;
                }
            }
            finally
            {
                if (boundary != null)
                {
                    boundary.OnExit(args);
                }
            }

            return args.ReturnValue;
        }

        #endregion

        #region Aspect instances

        /// <summary>
        /// The method's aspects, outermost first: instance-scoped ones copied for the target instance
        /// (one shared copy for static methods).
        /// </summary>
        private static MethodLevelAspect[] GetAspects(object instance, MethodBase method)
        {
            Lazy<MethodLevelAspect[]> lazy;
            lock (_prototypes)
            {
                if (!_prototypes.TryGetValue(method, out lazy))
                {
                    // In this stub each method's aspects are built, validated and initialized on
                    // its first call, unlike PostSharp, which runs CompileTimeValidate and
                    // CompileTimeInitialize while building the program and only RuntimeInitialize
                    // at run time.
                    lazy = new Lazy<MethodLevelAspect[]>(() => CreatePrototypes(method));
                    _prototypes.Add(method, lazy);
                }
            }

            var prototypes = lazy.Value;
            if (!prototypes.OfType<IInstanceScopedAspect>().Any())
            {
                return prototypes;
            }

            var copies = _instanceAspects.GetValue(instance ?? _staticScope, scope => new Dictionary<MethodBase, MethodLevelAspect[]>());
            lock (copies)
            {
                MethodLevelAspect[] aspects;
                if (!copies.TryGetValue(method, out aspects))
                {
                    // Copies of instance-scoped aspects are made here at the first call of this
                    // method on an instance, unlike PostSharp, which makes them when the instance
                    // is constructed.
                    aspects = prototypes.Select(prototype => CreateInstance(prototype, instance, method.DeclaringType)).ToArray();
                    copies.Add(method, aspects);
                }

                return aspects;
            }
        }

        /// <summary>
        /// The aspects on the method's type, less those that the method excludes, then the method's own,
        /// each validated and initialized once.
        /// </summary>
        private static MethodLevelAspect[] CreatePrototypes(MethodBase method)
        {
            var own = method.GetCustomAttributesData().Where(IsAspect).ToList();
            var excluded = own.Where(IsExclusion).Select(data => data.AttributeType).ToList();
            var declarations = new List<CustomAttributeData>();
            if (!method.Name.StartsWith("<") && !method.IsDefined(typeof(CompilerGeneratedAttribute), false))
            {
                declarations.AddRange(method.DeclaringType.GetCustomAttributesData()
                                            .Where(data => IsAspect(data) && !excluded.Contains(data.AttributeType)));
            }

            declarations.AddRange(own.Where(data => !IsExclusion(data)));

            var aspects = new List<MethodLevelAspect>();
            foreach (var declaration in declarations)
            {
                // Each aspect is built from its attribute data by reflection here, where PostSharp
                // deserializes the aspect instances it stored at build time.
                var aspect = (MethodLevelAspect)CreateAttribute(declaration);
                bool valid;
                try
                {
                    valid = aspect.CompileTimeValidate(method);
                }
                catch (Exception exception)
                {
                    // A CompileTimeValidate that throws surfaces here as an
                    // InvalidOperationException at the method's first call, whereas PostSharp
                    // reports it as a build error.
                    throw new InvalidOperationException(string.Format("The aspect {0} can't be applied to {1}.{2}: {3}",
                        declaration.AttributeType.Name, method.DeclaringType.FullName, method.Name, exception.Message), exception);
                }

                if (!valid)
                {
                    continue;
                }

                aspect.CompileTimeInitialize(method, new AspectInfo());
                aspect.RuntimeInitialize(method);
                aspects.Add(aspect);
            }

            return aspects.ToArray();
        }

        private static bool IsAspect(CustomAttributeData data)
        {
            return typeof(MethodLevelAspect).IsAssignableFrom(data.AttributeType);
        }

        private static bool IsExclusion(CustomAttributeData data)
        {
            return data.NamedArguments.Any(named => named.MemberName == "AttributeExclude" && (bool)named.TypedValue.Value);
        }

        private static object CreateAttribute(CustomAttributeData data)
        {
            var attribute = data.Constructor.Invoke(data.ConstructorArguments.Select(ValueOf).ToArray());
            foreach (var named in data.NamedArguments)
            {
                var field = named.MemberInfo as FieldInfo;
                if (field != null)
                {
                    field.SetValue(attribute, ValueOf(named.TypedValue));
                }
                else
                {
                    ((PropertyInfo)named.MemberInfo).SetValue(attribute, ValueOf(named.TypedValue), null);
                }
            }

            return attribute;
        }

        private static object ValueOf(CustomAttributeTypedArgument argument)
        {
            var elements = argument.Value as ReadOnlyCollection<CustomAttributeTypedArgument>;
            if (elements != null)
            {
                var array = Array.CreateInstance(argument.ArgumentType.GetElementType(), elements.Count);
                for (var i = 0; i < elements.Count; i++)
                {
                    array.SetValue(ValueOf(elements[i]), i);
                }

                return array;
            }

            return argument.ArgumentType.IsEnum ? Enum.ToObject(argument.ArgumentType, argument.Value) : argument.Value;
        }

        /// <summary>
        /// An instance-scoped aspect's copy for one target instance, its imports bound to that instance.
        /// </summary>
        private static MethodLevelAspect CreateInstance(MethodLevelAspect prototype, object instance, Type targetType)
        {
            var scoped = prototype as IInstanceScopedAspect;
            if (scoped == null)
            {
                return prototype;
            }

            var aspect = (MethodLevelAspect)scoped.CreateInstance(new AdviceArgs(instance));
            for (var type = aspect.GetType(); type != null; type = type.BaseType)
            {
                foreach (var field in type.GetFields(AllMembers))
                {
                    var import = (ImportMemberAttribute)Attribute.GetCustomAttribute(field, typeof(ImportMemberAttribute));
                    var member = import == null ? null : FindMember(targetType, import.MemberName);
                    if (member == null)
                    {
                        continue;
                    }

                    var target = IsStatic(member) ? null : instance;
                    if (field.FieldType.IsGenericType && field.FieldType.GetGenericTypeDefinition() == typeof(Property<>))
                    {
                        var bind = _bindProperty.MakeGenericMethod(field.FieldType.GetGenericArguments());
                        field.SetValue(aspect, bind.Invoke(null, new[] { target, member }));
                    }
                    else
                    {
                        field.SetValue(aspect, GetValue(member, target));
                    }
                }
            }

            ((IInstanceScopedAspect)aspect).RuntimeInitializeInstance();
            return aspect;
        }

        /// <summary>The property or field of that name on the type or its bases, whatever its visibility.</summary>
        private static MemberInfo FindMember(Type type, string name)
        {
            for (; type != null; type = type.BaseType)
            {
                var member = (MemberInfo)type.GetProperty(name, AllMembers) ?? type.GetField(name, AllMembers);
                if (member != null)
                {
                    return member;
                }
            }

            return null;
        }

        private static bool IsStatic(MemberInfo member)
        {
            var property = member as PropertyInfo;
            return property != null
                ? (property.GetGetMethod(true) ?? property.GetSetMethod(true)).IsStatic
                : ((FieldInfo)member).IsStatic;
        }

        private static object GetValue(MemberInfo member, object target)
        {
            var property = member as PropertyInfo;
            return property != null ? property.GetValue(target, null) : ((FieldInfo)member).GetValue(target);
        }

        private static Property<T> BindProperty<T>(object target, MemberInfo member)
        {
            var property = member as PropertyInfo;
            return new Property<T>
            {
                Get = () => (T)GetValue(member, target),
                Set = value =>
                {
                    if (property != null)
                    {
                        property.SetValue(target, value, null);
                    }
                    else
                    {
                        ((FieldInfo)member).SetValue(target, value);
                    }
                }
            };
        }

        #endregion
    }
}
