/*
 * Supplies System.Text.Json metadata and a direct writer for the DisplayConfigPathTargetInfo
 * struct, plus type-info factories for the DisplayConfigPixelFormat enum and the
 * DisplayConfigRational struct, as part of DisplayProfileJsonContext.
 * DisplayConfigPathTargetInfoPropInit describes ten public fields, each with a getter and an
 * in-place setter, which the serializer uses when reading JSON and when writing from metadata.
 * DisplayConfigPathTargetInfoSerializeHandler writes the same ten fields in the same order
 * straight to a Utf8JsonWriter. It hands nested structs to their own handlers and routes enums
 * through the context's type-info properties. Both Create_ methods first defer to any converter
 * registered at runtime in the options and otherwise build default metadata. Each then tags its
 * result with this context as the originating resolver.
 */
using System;
using System.Collections.Immutable;
using System.Diagnostics.CodeAnalysis;
using System.Reflection;
using System.Text.Encodings.Web;
using System.Text.Json;
using System.Text.Json.Serialization;
using System.Text.Json.Serialization.Metadata;

namespace MonitorSwitcher.Core.Configuration
{
    internal sealed partial class DisplayProfileJsonContext : global::System.Text.Json.Serialization.JsonSerializerContext, global::System.Text.Json.Serialization.Metadata.IJsonTypeInfoResolver
    {
        /// <summary>
        /// Builds the ten property descriptors the serializer uses to read
        /// DisplayConfigPathTargetInfo, and to write it whenever the direct handler is not used.
        /// Each entry marks a public instance field and pairs a getter with a setter. The setter
        /// writes through Unsafe.Unbox into the boxed struct, so the change lands in the object
        /// being deserialized rather than in a discarded copy. Converter stays null, so each field
        /// type's own converter from the options applies. The array order matches the key order of
        /// DisplayConfigPathTargetInfoSerializeHandler.
        /// </summary>
        private static global::System.Text.Json.Serialization.Metadata.JsonPropertyInfo[] DisplayConfigPathTargetInfoPropInit(global::System.Text.Json.JsonSerializerOptions options)
        {
            // Sized for exactly the ten descriptors below, and each index is filled once. A field
            // with no entry here is neither read nor written by this metadata.
            var properties = new global::System.Text.Json.Serialization.Metadata.JsonPropertyInfo[10];

            // adapterId holds a nested LUID struct. Because Converter is null, its JSON shape
            // comes from LUID's own type info, which the direct writer mirrors by calling
            // LUIDSerializeHandler.
            var info0 = new global::System.Text.Json.Serialization.Metadata.JsonPropertyInfoValues<global::MonitorSwitcher.Core.Interop.CCDWrapper.LUID>
            {
                // IsProperty false together with IsPublic true describes a public field. Such
                // fields take part only because the context enables IncludeFields.
                IsProperty = false,
                IsPublic = true,
                IsVirtual = false,
                DeclaringType = typeof(global::MonitorSwitcher.Core.Interop.CCDWrapper.DisplayConfigPathTargetInfo),
                Converter = null,
                Getter = static (obj) => ((global::MonitorSwitcher.Core.Interop.CCDWrapper.DisplayConfigPathTargetInfo)obj).adapterId,
                Setter = static (obj, value) => global::System.Runtime.CompilerServices.Unsafe.Unbox<global::MonitorSwitcher.Core.Interop.CCDWrapper.DisplayConfigPathTargetInfo>(obj).adapterId = value,
                IgnoreCondition = default,
                HasJsonInclude = false,
                IsExtensionData = false,
                NumberHandling = default,
                PropertyName = "adapterId",
                JsonPropertyName = null,
                AttributeProviderFactory = static () => typeof(global::MonitorSwitcher.Core.Interop.CCDWrapper.DisplayConfigPathTargetInfo).GetField("adapterId", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance),
            };
            // The descriptor is created against the same options instance passed in, so the
            // converter lookup for LUID goes through that options' resolver chain.
            properties[0] = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreatePropertyInfo(options, info0);

            // id is a uint, so input JSON must hold a non-negative whole number that fits 32 bits,
            // or conversion fails.
            var info1 = new global::System.Text.Json.Serialization.Metadata.JsonPropertyInfoValues<uint>
            {
                IsProperty = false,
                IsPublic = true,
                IsVirtual = false,
                DeclaringType = typeof(global::MonitorSwitcher.Core.Interop.CCDWrapper.DisplayConfigPathTargetInfo),
                Converter = null,
                Getter = static (obj) => ((global::MonitorSwitcher.Core.Interop.CCDWrapper.DisplayConfigPathTargetInfo)obj).id,
                Setter = static (obj, value) => global::System.Runtime.CompilerServices.Unsafe.Unbox<global::MonitorSwitcher.Core.Interop.CCDWrapper.DisplayConfigPathTargetInfo>(obj).id = value,
                IgnoreCondition = default,
                HasJsonInclude = false,
                IsExtensionData = false,
                NumberHandling = default,
                PropertyName = "id",
                JsonPropertyName = null,
                AttributeProviderFactory = static () => typeof(global::MonitorSwitcher.Core.Interop.CCDWrapper.DisplayConfigPathTargetInfo).GetField("id", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance),
            };
            // Index 1 matches the second key written by the direct handler, PropName_id.
            properties[1] = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreatePropertyInfo(options, info1);

            // modeInfoIdx follows the same strict unsigned-number rules as id. This metadata only
            // stores the number and does not check it against any other data.
            var info2 = new global::System.Text.Json.Serialization.Metadata.JsonPropertyInfoValues<uint>
            {
                IsProperty = false,
                IsPublic = true,
                IsVirtual = false,
                DeclaringType = typeof(global::MonitorSwitcher.Core.Interop.CCDWrapper.DisplayConfigPathTargetInfo),
                Converter = null,
                Getter = static (obj) => ((global::MonitorSwitcher.Core.Interop.CCDWrapper.DisplayConfigPathTargetInfo)obj).modeInfoIdx,
                Setter = static (obj, value) => global::System.Runtime.CompilerServices.Unsafe.Unbox<global::MonitorSwitcher.Core.Interop.CCDWrapper.DisplayConfigPathTargetInfo>(obj).modeInfoIdx = value,
                IgnoreCondition = default,
                HasJsonInclude = false,
                IsExtensionData = false,
                NumberHandling = default,
                PropertyName = "modeInfoIdx",
                JsonPropertyName = null,
                AttributeProviderFactory = static () => typeof(global::MonitorSwitcher.Core.Interop.CCDWrapper.DisplayConfigPathTargetInfo).GetField("modeInfoIdx", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance),
            };
            // Index 2, stored after id in both the descriptor order and the written key order.
            properties[2] = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreatePropertyInfo(options, info2);

            // outputTechnology is an enum. The context sets UseStringEnumConverter, so with
            // Converter left null the field is read and written as a member name rather than an
            // integer.
            var info3 = new global::System.Text.Json.Serialization.Metadata.JsonPropertyInfoValues<global::MonitorSwitcher.Core.Interop.CCDWrapper.DisplayConfigVideoOutputTechnology>
            {
                IsProperty = false,
                IsPublic = true,
                IsVirtual = false,
                DeclaringType = typeof(global::MonitorSwitcher.Core.Interop.CCDWrapper.DisplayConfigPathTargetInfo),
                Converter = null,
                Getter = static (obj) => ((global::MonitorSwitcher.Core.Interop.CCDWrapper.DisplayConfigPathTargetInfo)obj).outputTechnology,
                Setter = static (obj, value) => global::System.Runtime.CompilerServices.Unsafe.Unbox<global::MonitorSwitcher.Core.Interop.CCDWrapper.DisplayConfigPathTargetInfo>(obj).outputTechnology = value,
                IgnoreCondition = default,
                HasJsonInclude = false,
                IsExtensionData = false,
                NumberHandling = default,
                PropertyName = "outputTechnology",
                JsonPropertyName = null,
                AttributeProviderFactory = static () => typeof(global::MonitorSwitcher.Core.Interop.CCDWrapper.DisplayConfigPathTargetInfo).GetField("outputTechnology", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance),
            };
            // Index 3, the first of the enum-typed fields.
            properties[3] = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreatePropertyInfo(options, info3);

            // rotation takes the same enum route as outputTechnology, through its own type info
            // rather than through a converter set here.
            var info4 = new global::System.Text.Json.Serialization.Metadata.JsonPropertyInfoValues<global::MonitorSwitcher.Core.Interop.CCDWrapper.DisplayConfigRotation>
            {
                IsProperty = false,
                IsPublic = true,
                IsVirtual = false,
                DeclaringType = typeof(global::MonitorSwitcher.Core.Interop.CCDWrapper.DisplayConfigPathTargetInfo),
                Converter = null,
                Getter = static (obj) => ((global::MonitorSwitcher.Core.Interop.CCDWrapper.DisplayConfigPathTargetInfo)obj).rotation,
                Setter = static (obj, value) => global::System.Runtime.CompilerServices.Unsafe.Unbox<global::MonitorSwitcher.Core.Interop.CCDWrapper.DisplayConfigPathTargetInfo>(obj).rotation = value,
                IgnoreCondition = default,
                HasJsonInclude = false,
                IsExtensionData = false,
                NumberHandling = default,
                PropertyName = "rotation",
                JsonPropertyName = null,
                AttributeProviderFactory = static () => typeof(global::MonitorSwitcher.Core.Interop.CCDWrapper.DisplayConfigPathTargetInfo).GetField("rotation", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance),
            };
            // Index 4, matching the rotation key the direct handler writes after outputTechnology.
            properties[4] = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreatePropertyInfo(options, info4);

            // scaling is another enum field handled by its type's converter from the options.
            var info5 = new global::System.Text.Json.Serialization.Metadata.JsonPropertyInfoValues<global::MonitorSwitcher.Core.Interop.CCDWrapper.DisplayConfigScaling>
            {
                IsProperty = false,
                IsPublic = true,
                IsVirtual = false,
                DeclaringType = typeof(global::MonitorSwitcher.Core.Interop.CCDWrapper.DisplayConfigPathTargetInfo),
                Converter = null,
                Getter = static (obj) => ((global::MonitorSwitcher.Core.Interop.CCDWrapper.DisplayConfigPathTargetInfo)obj).scaling,
                Setter = static (obj, value) => global::System.Runtime.CompilerServices.Unsafe.Unbox<global::MonitorSwitcher.Core.Interop.CCDWrapper.DisplayConfigPathTargetInfo>(obj).scaling = value,
                IgnoreCondition = default,
                HasJsonInclude = false,
                IsExtensionData = false,
                NumberHandling = default,
                PropertyName = "scaling",
                JsonPropertyName = null,
                AttributeProviderFactory = static () => typeof(global::MonitorSwitcher.Core.Interop.CCDWrapper.DisplayConfigPathTargetInfo).GetField("scaling", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance),
            };
            // Index 5, matching the scaling key in the direct handler.
            properties[5] = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreatePropertyInfo(options, info5);

            // refreshRate is a DisplayConfigRational struct. Its metadata comes from
            // Create_DisplayConfigRational, and the direct writer emits it through
            // DisplayConfigRationalSerializeHandler.
            var info6 = new global::System.Text.Json.Serialization.Metadata.JsonPropertyInfoValues<global::MonitorSwitcher.Core.Interop.CCDWrapper.DisplayConfigRational>
            {
                IsProperty = false,
                IsPublic = true,
                IsVirtual = false,
                DeclaringType = typeof(global::MonitorSwitcher.Core.Interop.CCDWrapper.DisplayConfigPathTargetInfo),
                Converter = null,
                Getter = static (obj) => ((global::MonitorSwitcher.Core.Interop.CCDWrapper.DisplayConfigPathTargetInfo)obj).refreshRate,
                Setter = static (obj, value) => global::System.Runtime.CompilerServices.Unsafe.Unbox<global::MonitorSwitcher.Core.Interop.CCDWrapper.DisplayConfigPathTargetInfo>(obj).refreshRate = value,
                IgnoreCondition = default,
                HasJsonInclude = false,
                IsExtensionData = false,
                NumberHandling = default,
                PropertyName = "refreshRate",
                JsonPropertyName = null,
                AttributeProviderFactory = static () => typeof(global::MonitorSwitcher.Core.Interop.CCDWrapper.DisplayConfigPathTargetInfo).GetField("refreshRate", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance),
            };
            // Index 6, the second nested-struct field after adapterId.
            properties[6] = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreatePropertyInfo(options, info6);

            // scanLineOrdering is an enum field, converted by name like the other enums.
            var info7 = new global::System.Text.Json.Serialization.Metadata.JsonPropertyInfoValues<global::MonitorSwitcher.Core.Interop.CCDWrapper.DisplayConfigScanLineOrdering>
            {
                IsProperty = false,
                IsPublic = true,
                IsVirtual = false,
                DeclaringType = typeof(global::MonitorSwitcher.Core.Interop.CCDWrapper.DisplayConfigPathTargetInfo),
                Converter = null,
                Getter = static (obj) => ((global::MonitorSwitcher.Core.Interop.CCDWrapper.DisplayConfigPathTargetInfo)obj).scanLineOrdering,
                Setter = static (obj, value) => global::System.Runtime.CompilerServices.Unsafe.Unbox<global::MonitorSwitcher.Core.Interop.CCDWrapper.DisplayConfigPathTargetInfo>(obj).scanLineOrdering = value,
                IgnoreCondition = default,
                HasJsonInclude = false,
                IsExtensionData = false,
                NumberHandling = default,
                PropertyName = "scanLineOrdering",
                JsonPropertyName = null,
                AttributeProviderFactory = static () => typeof(global::MonitorSwitcher.Core.Interop.CCDWrapper.DisplayConfigPathTargetInfo).GetField("scanLineOrdering", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance),
            };
            // Index 7, matching the scanLineOrdering key in the direct handler.
            properties[7] = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreatePropertyInfo(options, info7);

            // targetAvailable is the only bool among the ten. It accepts only JSON true or false
            // and is written with WriteBoolean by the direct handler.
            var info8 = new global::System.Text.Json.Serialization.Metadata.JsonPropertyInfoValues<bool>
            {
                // Like every descriptor here, the AttributeProviderFactory below reflects the
                // field only when its attributes are asked for. The NonPublic flag lets that
                // lookup succeed whatever the field's access.
                IsProperty = false,
                IsPublic = true,
                IsVirtual = false,
                DeclaringType = typeof(global::MonitorSwitcher.Core.Interop.CCDWrapper.DisplayConfigPathTargetInfo),
                Converter = null,
                Getter = static (obj) => ((global::MonitorSwitcher.Core.Interop.CCDWrapper.DisplayConfigPathTargetInfo)obj).targetAvailable,
                Setter = static (obj, value) => global::System.Runtime.CompilerServices.Unsafe.Unbox<global::MonitorSwitcher.Core.Interop.CCDWrapper.DisplayConfigPathTargetInfo>(obj).targetAvailable = value,
                IgnoreCondition = default,
                HasJsonInclude = false,
                IsExtensionData = false,
                NumberHandling = default,
                PropertyName = "targetAvailable",
                JsonPropertyName = null,
                AttributeProviderFactory = static () => typeof(global::MonitorSwitcher.Core.Interop.CCDWrapper.DisplayConfigPathTargetInfo).GetField("targetAvailable", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance),
            };
            // Index 8, matching the targetAvailable key.
            properties[8] = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreatePropertyInfo(options, info8);

            // statusFlags uses the DisplayConfigTargetStatus type info, the same route as the
            // other enum fields.
            var info9 = new global::System.Text.Json.Serialization.Metadata.JsonPropertyInfoValues<global::MonitorSwitcher.Core.Interop.CCDWrapper.DisplayConfigTargetStatus>
            {
                IsProperty = false,
                IsPublic = true,
                IsVirtual = false,
                DeclaringType = typeof(global::MonitorSwitcher.Core.Interop.CCDWrapper.DisplayConfigPathTargetInfo),
                Converter = null,
                Getter = static (obj) => ((global::MonitorSwitcher.Core.Interop.CCDWrapper.DisplayConfigPathTargetInfo)obj).statusFlags,
                Setter = static (obj, value) => global::System.Runtime.CompilerServices.Unsafe.Unbox<global::MonitorSwitcher.Core.Interop.CCDWrapper.DisplayConfigPathTargetInfo>(obj).statusFlags = value,
                IgnoreCondition = default,
                HasJsonInclude = false,
                IsExtensionData = false,
                NumberHandling = default,
                PropertyName = "statusFlags",
                JsonPropertyName = null,
                AttributeProviderFactory = static () => typeof(global::MonitorSwitcher.Core.Interop.CCDWrapper.DisplayConfigPathTargetInfo).GetField("statusFlags", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance),
            };
            // Index 9 fills the last slot, leaving no null entries in the array.
            properties[9] = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreatePropertyInfo(options, info9);
            // The array returned keeps the index order above, which is also the key order of
            // metadata-driven output.
            return properties;
        }
        /// <summary>
        /// Writes the struct directly instead of walking the property descriptors. Keys come from
        /// the PropName_ values in descriptor order, and the uint and bool fields are written in
        /// one call each. The two nested structs go to their own handlers, and each enum goes
        /// through JsonSerializer.Serialize with the context's type info so the string enum
        /// conversion still applies. The struct arrives by value, so the handler reads from a copy.
        /// </summary>
        private void DisplayConfigPathTargetInfoSerializeHandler(global::System.Text.Json.Utf8JsonWriter writer, global::MonitorSwitcher.Core.Interop.CCDWrapper.DisplayConfigPathTargetInfo value)
        {
            // Opens the object. The single WriteEndObject at the end must stay paired with it, or
            // the output is unbalanced JSON.
            writer.WriteStartObject();
            // A WritePropertyName must be followed by exactly one value, here the object that
            // LUIDSerializeHandler writes.
            writer.WritePropertyName(PropName_adapterId);
            LUIDSerializeHandler(writer, value.adapterId);
            // WriteNumber writes both key and value, so the uint fields need no separate
            // WritePropertyName.
            writer.WriteNumber(PropName_id, value.id);
            // modeInfoIdx follows id, matching descriptor indices 1 and 2.
            writer.WriteNumber(PropName_modeInfoIdx, value.modeInfoIdx);
            writer.WritePropertyName(PropName_outputTechnology);
            // Passing the DisplayConfigVideoOutputTechnology type info, rather than casting to a
            // number, lets the enum converter chosen for these options decide the text. With the
            // string enum converter, that text is the member name.
            global::System.Text.Json.JsonSerializer.Serialize<global::MonitorSwitcher.Core.Interop.CCDWrapper.DisplayConfigVideoOutputTechnology>(writer, value.outputTechnology, DisplayConfigVideoOutputTechnology);
            writer.WritePropertyName(PropName_rotation);
            // rotation uses its own type info in the same way, keeping it as a name in the file.
            global::System.Text.Json.JsonSerializer.Serialize<global::MonitorSwitcher.Core.Interop.CCDWrapper.DisplayConfigRotation>(writer, value.rotation, DisplayConfigRotation);
            writer.WritePropertyName(PropName_scaling);
            // scaling is serialized through the context's DisplayConfigScaling type info.
            global::System.Text.Json.JsonSerializer.Serialize<global::MonitorSwitcher.Core.Interop.CCDWrapper.DisplayConfigScaling>(writer, value.scaling, DisplayConfigScaling);
            writer.WritePropertyName(PropName_refreshRate);
            // The nested rational is written by its own handler, which supplies the single object
            // value this key needs.
            DisplayConfigRationalSerializeHandler(writer, value.refreshRate);
            writer.WritePropertyName(PropName_scanLineOrdering);
            // scanLineOrdering uses the same enum route as the other enum fields.
            global::System.Text.Json.JsonSerializer.Serialize<global::MonitorSwitcher.Core.Interop.CCDWrapper.DisplayConfigScanLineOrdering>(writer, value.scanLineOrdering, DisplayConfigScanLineOrdering);
            // Writes the key and a literal true or false in one call.
            writer.WriteBoolean(PropName_targetAvailable, value.targetAvailable);
            writer.WritePropertyName(PropName_statusFlags);
            // The last key, descriptor index 9, written through the DisplayConfigTargetStatus type
            // info.
            global::System.Text.Json.JsonSerializer.Serialize<global::MonitorSwitcher.Core.Interop.CCDWrapper.DisplayConfigTargetStatus>(writer, value.statusFlags, DisplayConfigTargetStatus);
            // Closes the object opened at the start of the handler.
            writer.WriteEndObject();
        }

        /// <summary>
        /// Builds value-type info for the DisplayConfigPixelFormat enum. A converter registered for
        /// the type in the options at runtime takes precedence. Otherwise a JsonStringEnumConverter
        /// for the enum is expanded against the options and wrapped with CreateValueInfo, which
        /// gives name-based text instead of integers. Either way, the result is stamped with this
        /// context as its originating resolver before it is returned.
        /// </summary>
        private global::System.Text.Json.Serialization.Metadata.JsonTypeInfo<global::MonitorSwitcher.Core.Interop.CCDWrapper.DisplayConfigPixelFormat> Create_DisplayConfigPixelFormat(global::System.Text.Json.JsonSerializerOptions options)
        {
            // Returns true when the options already carry a converter for this enum. In that case
            // the string converter below is never built.
            if (!TryGetTypeInfoForRuntimeCustomConverter<global::MonitorSwitcher.Core.Interop.CCDWrapper.DisplayConfigPixelFormat>(options, out global::System.Text.Json.Serialization.Metadata.JsonTypeInfo<global::MonitorSwitcher.Core.Interop.CCDWrapper.DisplayConfigPixelFormat> jsonTypeInfo))
            {
                // JsonStringEnumConverter<T> is a converter factory, so ExpandConverter asks it
                // for the concrete converter for these options before the info is created.
                global::System.Text.Json.Serialization.JsonConverter converter = ExpandConverter(typeof(global::MonitorSwitcher.Core.Interop.CCDWrapper.DisplayConfigPixelFormat), new global::System.Text.Json.Serialization.JsonStringEnumConverter<global::MonitorSwitcher.Core.Interop.CCDWrapper.DisplayConfigPixelFormat>(), options, true);
                // CreateValueInfo treats the enum as a single JSON value with no property list,
                // unlike the object info built for DisplayConfigRational.
                jsonTypeInfo = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreateValueInfo<global::MonitorSwitcher.Core.Interop.CCDWrapper.DisplayConfigPixelFormat>(options, converter);
            }

            // Set after either branch, so the info always names this context as the resolver that
            // produced it.
            jsonTypeInfo.OriginatingResolver = this;
            return jsonTypeInfo;
        }

        /// <summary>
        /// A lazily filled cache. The first read asks Options.GetTypeInfo for the enum's info and
        /// stores it, and later reads return the stored instance without another lookup. The cast
        /// holds because the requested type is exactly DisplayConfigPixelFormat.
        /// </summary>
        public global::System.Text.Json.Serialization.Metadata.JsonTypeInfo<global::MonitorSwitcher.Core.Interop.CCDWrapper.DisplayConfigPixelFormat> DisplayConfigPixelFormat => _DisplayConfigPixelFormat ??= (global::System.Text.Json.Serialization.Metadata.JsonTypeInfo<global::MonitorSwitcher.Core.Interop.CCDWrapper.DisplayConfigPixelFormat>)Options.GetTypeInfo(typeof(global::MonitorSwitcher.Core.Interop.CCDWrapper.DisplayConfigPixelFormat));

        /// <summary>
        /// Builds object metadata for the DisplayConfigRational struct, again deferring to a
        /// runtime converter when the options have one.
        /// </summary>
        private global::System.Text.Json.Serialization.Metadata.JsonTypeInfo<global::MonitorSwitcher.Core.Interop.CCDWrapper.DisplayConfigRational> Create_DisplayConfigRational(global::System.Text.Json.JsonSerializerOptions options)
        {
            // When a runtime converter is found, none of the object metadata below is created, and
            // DisplayConfigRationalSerializeHandler is not attached to this info.
            if (!TryGetTypeInfoForRuntimeCustomConverter<global::MonitorSwitcher.Core.Interop.CCDWrapper.DisplayConfigRational>(options, out global::System.Text.Json.Serialization.Metadata.JsonTypeInfo<global::MonitorSwitcher.Core.Interop.CCDWrapper.DisplayConfigRational> jsonTypeInfo))
            {
                // Combines a creator, a lazily built property list and the direct writer.
                // PropertyMetadataInitializer captures the options passed here and calls
                // DisplayConfigRationalPropInit only when the property list is first needed.
                // SerializeHandler is the same writer the target-info handler calls for
                // refreshRate.
                var objectInfo = new global::System.Text.Json.Serialization.Metadata.JsonObjectInfoValues<global::MonitorSwitcher.Core.Interop.CCDWrapper.DisplayConfigRational>
                {
                    // Deserialization starts from a zeroed struct, and descriptor setters then
                    // fill the fields present in the JSON. Any field missing from the input stays
                    // 0.
                    ObjectCreator = static () => default(global::MonitorSwitcher.Core.Interop.CCDWrapper.DisplayConfigRational),
                    ObjectWithParameterizedConstructorCreator = null,
                    PropertyMetadataInitializer = _ => DisplayConfigRationalPropInit(options),
                    ConstructorParameterMetadataInitializer = null,
                    ConstructorAttributeProviderFactory = static () => typeof(global::MonitorSwitcher.Core.Interop.CCDWrapper.DisplayConfigRational).GetConstructor(global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance, null, global::System.Array.Empty<global::System.Type>(), null),
                    SerializeHandler = DisplayConfigRationalSerializeHandler,
                };

                // CreateObjectInfo binds the creator, property initializer and writer to these
                // options.
                jsonTypeInfo = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreateObjectInfo<global::MonitorSwitcher.Core.Interop.CCDWrapper.DisplayConfigRational>(options, objectInfo);
                // Default number handling on the type means the options' setting applies to its
                // numeric fields, and the context attribute sets none.
                jsonTypeInfo.NumberHandling = default;
            }

            // As with the enum, the resolver tag is applied whichever branch produced the info.
            jsonTypeInfo.OriginatingResolver = this;
            // Returned to the caller that requested DisplayConfigRational metadata for these
            // options.
            return jsonTypeInfo;
        }
    }
}
