// Stand-in for PostSharp's build-time weaver, as an in-solution Fody weaver. Each method that carries
// aspects (its own, or its type's) gets its body moved into a private method; the method then calls
// PostSharp.Aspects.AspectRuntime.Invoke(instance, method, body, arguments), copies ref and out values
// back and returns the result. A required import that the target type lacks fails the build.
using System.Collections.Generic;
using System.Linq;
using Fody;
using Mono.Cecil;
using Mono.Cecil.Cil;
using Mono.Cecil.Rocks;

public class ModuleWeaver : BaseModuleWeaver
{
    private const string AspectBaseName = "PostSharp.Aspects.MethodLevelAspect";
    private const string ImportMemberName = "PostSharp.Aspects.Advices.ImportMemberAttribute";

    private readonly Dictionary<string, bool> _isAspect = new Dictionary<string, bool>();
    private MethodReference _invoke;
    private MethodReference _getMethodFromHandle;

    public override IEnumerable<string> GetAssembliesForScanning()
    {
        yield return "mscorlib";
        yield return "netstandard";
        yield return "PostSharp";
    }

    public override bool ShouldCleanReference
    {
        get { return false; }
    }

    public override void Execute()
    {
        var woven = 0;
        foreach (var type in ModuleDefinition.GetTypes().ToList())
        {
            var typeAspects = type.CustomAttributes.Where(IsAspect).ToList();
            foreach (var method in type.Methods.ToList())
            {
                if (!method.HasBody || method.IsConstructor)
                {
                    continue;
                }

                var own = method.CustomAttributes.Where(IsAspect).ToList();
                var excluded = own.Where(IsExclusion).Select(attribute => attribute.AttributeType.FullName).ToList();
                // Type-level aspects reach every method with a body except constructors and
                // compiler-generated ones, and an attribute of the same full name with
                // AttributeExclude on the method takes one away. PostSharp narrows multicast
                // targets by the aspect's MulticastAttributeUsage, for example its
                // TargetMemberAttributes. This weaver never reads that attribute, so a type-level
                // aspect marked for public instance methods is woven into private and static
                // methods too.
                var applied = (IsGenerated(method) ? new List<CustomAttribute>() : typeAspects)
                              .Where(attribute => !excluded.Contains(attribute.AttributeType.FullName))
                              .Concat(own.Where(attribute => !IsExclusion(attribute)))
                              .ToList();
                if (applied.Count == 0)
                {
                    continue;
                }

                if (type.IsValueType)
                {
                    WriteError(string.Format("The aspects of {0} can't be woven into a value type.", method.FullName));
                    continue;
                }

                // PostSharp calls an aspect's CompileTimeValidate at build time and skips the
                // method when it returns false. This weaver never calls it, so every method with a
                // non-empty applied list is woven, and only required imports are checked here.
                foreach (var aspect in applied)
                {
                    CheckRequiredImports(aspect.AttributeType.Resolve(), method);
                }

                Weave(method);
                woven++;
            }
        }

        WriteInfo(string.Format("PostSharp: {0} methods woven in {1}", woven, ModuleDefinition.Name));
    }

    #region Finding aspects

    private bool IsAspect(CustomAttribute attribute)
    {
        var name = attribute.AttributeType.FullName;
        bool isAspect;
        if (!_isAspect.TryGetValue(name, out isAspect))
        {
            for (var type = attribute.AttributeType.Resolve(); type != null && !isAspect; type = type.BaseType == null ? null : type.BaseType.Resolve())
            {
                isAspect = type.FullName == AspectBaseName;
            }

            _isAspect[name] = isAspect;
        }

        return isAspect;
    }

    private static bool IsExclusion(CustomAttribute attribute)
    {
        return attribute.Properties.Any(named => named.Name == "AttributeExclude" && (bool)named.Argument.Value);
    }

    private static bool IsGenerated(MethodDefinition method)
    {
        return method.Name.StartsWith("<") ||
               method.CustomAttributes.Any(attribute => attribute.AttributeType.FullName == "System.Runtime.CompilerServices.CompilerGeneratedAttribute");
    }

    /// <summary>
    /// Each field of the aspect marked [ImportMember(name, IsRequired = true)] needs a property or field of
    /// that name on the target type or its bases.
    /// </summary>
    private void CheckRequiredImports(TypeDefinition aspectType, MethodDefinition method)
    {
        for (var type = aspectType; type != null; type = type.BaseType == null ? null : type.BaseType.Resolve())
        {
            foreach (var field in type.Fields)
            {
                var import = field.CustomAttributes.FirstOrDefault(attribute => attribute.AttributeType.FullName == ImportMemberName);
                if (import == null || !import.Properties.Any(named => named.Name == "IsRequired" && (bool)named.Argument.Value))
                {
                    continue;
                }

                var memberName = (string)import.ConstructorArguments[0].Value;
                if (!HasMember(method.DeclaringType, memberName))
                {
                    WriteError(string.Format("The aspect {0} on {1} imports the member '{2}', which {3} does not have.",
                        aspectType.Name, method.FullName, memberName, method.DeclaringType.FullName));
                }
            }
        }
    }

    private static bool HasMember(TypeDefinition type, string name)
    {
        while (type != null)
        {
            if (type.Properties.Any(property => property.Name == name) || type.Fields.Any(field => field.Name == name))
            {
                return true;
            }

            try
            {
                type = type.BaseType == null ? null : type.BaseType.Resolve();
            }
            catch (AssemblyResolutionException)
            {
                type = null;
            }
        }

        return false;
    }

    #endregion

    #region Weaving

    /// <summary>
    /// Moves the method's body into a new private method and makes the method call the runtime entry.
    /// </summary>
    private void Weave(MethodDefinition method)
    {
        var body = new MethodDefinition("<" + method.Name + ">$Body",
            MethodAttributes.Private | MethodAttributes.HideBySig | (method.IsStatic ? MethodAttributes.Static : 0),
            method.ReturnType);
        foreach (var genericParameter in method.GenericParameters)
        {
            var copy = new GenericParameter(genericParameter.Name, body) { Attributes = genericParameter.Attributes };
            foreach (var constraint in genericParameter.Constraints)
            {
                copy.Constraints.Add(new GenericParameterConstraint(constraint.ConstraintType));
            }

            body.GenericParameters.Add(copy);
        }

        foreach (var parameter in method.Parameters)
        {
            body.Parameters.Add(new ParameterDefinition(parameter.Name, parameter.Attributes & ~ParameterAttributes.HasDefault & ~ParameterAttributes.Optional, parameter.ParameterType));
        }

        method.DeclaringType.Methods.Add(body);
        MoveBody(method, body);
        WriteCall(method, body);
    }

    private static void MoveBody(MethodDefinition method, MethodDefinition body)
    {
        var from = method.Body;
        var to = body.Body;
        from.SimplifyMacros();

        var instructions = from.Instructions.ToList();
        var variables = from.Variables.ToList();
        var handlers = from.ExceptionHandlers.ToList();
        from.Instructions.Clear();
        from.Variables.Clear();
        from.ExceptionHandlers.Clear();

        to.InitLocals = from.InitLocals;
        foreach (var variable in variables)
        {
            to.Variables.Add(variable);
        }

        foreach (var instruction in instructions)
        {
            var parameter = instruction.Operand as ParameterDefinition;
            if (parameter != null)
            {
                instruction.Operand = parameter == from.ThisParameter ? to.ThisParameter : body.Parameters[parameter.Index];
            }

            to.Instructions.Add(instruction);
        }

        foreach (var handler in handlers)
        {
            to.ExceptionHandlers.Add(handler);
        }

        // the debug information goes with the instructions
        foreach (var sequencePoint in method.DebugInformation.SequencePoints)
        {
            body.DebugInformation.SequencePoints.Add(sequencePoint);
        }

        method.DebugInformation.SequencePoints.Clear();
        body.DebugInformation.Scope = method.DebugInformation.Scope;
        method.DebugInformation.Scope = null;
        foreach (var information in method.CustomDebugInformations)
        {
            body.CustomDebugInformations.Add(information);
        }

        method.CustomDebugInformations.Clear();
        to.OptimizeMacros();
    }

    /// <summary>
    /// return (T)AspectRuntime.Invoke(this or null, method, body, new object[] { arguments... }), with
    /// ref and out values copied back from the array.
    /// </summary>
    private void WriteCall(MethodDefinition method, MethodDefinition body)
    {
        if (_invoke == null)
        {
            _invoke = ModuleDefinition.ImportReference(FindTypeDefinition("PostSharp.Aspects.AspectRuntime").Methods.First(m => m.Name == "Invoke"));
            _getMethodFromHandle = ModuleDefinition.ImportReference(FindTypeDefinition("System.Reflection.MethodBase").Methods
                .First(m => m.Name == "GetMethodFromHandle" && m.Parameters.Count == 2));
        }

        var il = method.Body.GetILProcessor();
        var arguments = new VariableDefinition(new ArrayType(TypeSystem.ObjectReference));
        method.Body.Variables.Add(arguments);

        // in a generic type or method, the tokens name the instantiation that runs
        TypeReference declaringType = method.DeclaringType;
        if (method.DeclaringType.HasGenericParameters)
        {
            var instance = new GenericInstanceType(method.DeclaringType);
            foreach (var genericParameter in method.DeclaringType.GenericParameters)
            {
                instance.GenericArguments.Add(genericParameter);
            }

            declaringType = instance;
        }

        il.Emit(method.IsStatic ? OpCodes.Ldnull : OpCodes.Ldarg_0);
        foreach (var target in new[] { method, body })
        {
            il.Emit(OpCodes.Ldtoken, Instantiate(target, declaringType, method));
            il.Emit(OpCodes.Ldtoken, declaringType);
            il.Emit(OpCodes.Call, _getMethodFromHandle);
        }

        il.Emit(OpCodes.Ldc_I4, method.Parameters.Count);
        il.Emit(OpCodes.Newarr, TypeSystem.ObjectReference);
        il.Emit(OpCodes.Stloc, arguments);
        foreach (var parameter in method.Parameters)
        {
            var byReference = parameter.ParameterType as ByReferenceType;
            var type = byReference == null ? parameter.ParameterType : byReference.ElementType;
            il.Emit(OpCodes.Ldloc, arguments);
            il.Emit(OpCodes.Ldc_I4, parameter.Index);
            il.Emit(OpCodes.Ldarg, parameter);
            if (byReference != null)
            {
                il.Emit(OpCodes.Ldobj, type);
            }

            if (type.IsValueType || type.IsGenericParameter)
            {
                il.Emit(OpCodes.Box, type);
            }

            il.Emit(OpCodes.Stelem_Ref);
        }

        il.Emit(OpCodes.Ldloc, arguments);
        il.Emit(OpCodes.Call, _invoke);

        VariableDefinition result = null;
        if (method.ReturnType.MetadataType == MetadataType.Void)
        {
            il.Emit(OpCodes.Pop);
        }
        else
        {
            result = new VariableDefinition(method.ReturnType);
            method.Body.Variables.Add(result);
            il.Emit(OpCodes.Unbox_Any, method.ReturnType);
            il.Emit(OpCodes.Stloc, result);
        }

        foreach (var parameter in method.Parameters.Where(p => p.ParameterType.IsByReference))
        {
            var type = ((ByReferenceType)parameter.ParameterType).ElementType;
            il.Emit(OpCodes.Ldarg, parameter);
            il.Emit(OpCodes.Ldloc, arguments);
            il.Emit(OpCodes.Ldc_I4, parameter.Index);
            il.Emit(OpCodes.Ldelem_Ref);
            il.Emit(OpCodes.Unbox_Any, type);
            il.Emit(OpCodes.Stobj, type);
        }

        if (result != null)
        {
            il.Emit(OpCodes.Ldloc, result);
        }

        il.Emit(OpCodes.Ret);
        method.Body.OptimizeMacros();
    }

    /// <summary>
    /// The target on the instantiated declaring type, with the woven method's own generic parameters as its
    /// generic arguments.
    /// </summary>
    private static MethodReference Instantiate(MethodDefinition target, TypeReference declaringType, MethodDefinition method)
    {
        MethodReference reference = target;
        if (declaringType is GenericInstanceType)
        {
            reference = new MethodReference(target.Name, target.ReturnType, declaringType)
            {
                HasThis = target.HasThis,
                ExplicitThis = target.ExplicitThis,
                CallingConvention = target.CallingConvention
            };
            foreach (var parameter in target.Parameters)
            {
                reference.Parameters.Add(new ParameterDefinition(parameter.ParameterType));
            }

            foreach (var genericParameter in target.GenericParameters)
            {
                reference.GenericParameters.Add(new GenericParameter(genericParameter.Name, reference));
            }
        }

        if (!target.HasGenericParameters)
        {
            return reference;
        }

        var instance = new GenericInstanceMethod(reference);
        foreach (var genericParameter in method.GenericParameters)
        {
            instance.GenericArguments.Add(genericParameter);
        }

        return instance;
    }

    #endregion
}
