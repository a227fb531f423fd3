// Stand-in for ReactiveUI.Fody's weaver (not served): rewrites the setter of each [Reactive]
// auto-property as this.RaiseAndSetIfChanged(ref backingField, value, "Name"), so the property
// raises PropertyChanging/PropertyChanged through ReactiveObject and WhenAnyValue fires.
using System.Collections.Generic;
using System.Linq;
using Fody;
using Mono.Cecil;
using Mono.Cecil.Cil;

public class ModuleWeaver : BaseModuleWeaver
{
    private const string ReactiveAttribute = "ReactiveUI.Fody.Helpers.ReactiveAttribute";

    public override IEnumerable<string> GetAssembliesForScanning()
    {
        yield return "ReactiveUI";
    }

    public override void Execute()
    {
        var raiseAndSetIfChanged = ModuleDefinition.ImportReference(
            FindTypeDefinition("ReactiveUI.IReactiveObjectExtensions").Methods.Single(x => x.Name == "RaiseAndSetIfChanged"));

        // Only properties marked [Reactive] are rewritten here. ReactiveUI.Fody's own weaver also
        // rewrites properties marked [ObservableAsProperty] to use an ObservableAsPropertyHelper;
        // this stub leaves those as written.
        var properties = ModuleDefinition.GetTypes()
            .SelectMany(x => x.Properties)
            .Where(x => x.CustomAttributes.Any(a => a.AttributeType.FullName == ReactiveAttribute));

        foreach (var property in properties)
        {
            var backingField = property.DeclaringType.Fields.FirstOrDefault(x => x.Name == $"<{property.Name}>k__BackingField");
            if (backingField is null || property.SetMethod is null)
            {
                throw new WeavingException($"[Reactive] {property.DeclaringType.Name}.{property.Name} must be an auto-property with a setter.");
            }

            var call = new GenericInstanceMethod(raiseAndSetIfChanged);
            call.GenericArguments.Add(property.DeclaringType);
            call.GenericArguments.Add(property.PropertyType);

            var body = property.SetMethod.Body;
            body.Instructions.Clear();
            var il = body.GetILProcessor();
            il.Emit(OpCodes.Ldarg_0);
            il.Emit(OpCodes.Ldarg_0);
            il.Emit(OpCodes.Ldflda, backingField);
            il.Emit(OpCodes.Ldarg_1);
            il.Emit(OpCodes.Ldstr, property.Name);
            il.Emit(OpCodes.Call, call);
            il.Emit(OpCodes.Pop);
            il.Emit(OpCodes.Ret);
        }
    }
}
