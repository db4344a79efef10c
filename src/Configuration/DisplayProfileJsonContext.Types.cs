/*
 * Builds System.Text.Json metadata for display-configuration types so they can be read and written
 * through this serializer context. Two enums are converted as strings, and two value types, the
 * video signal info and the LUID, are converted as objects with per-field metadata plus a direct
 * write handler. Each Create_ method first defers to any converter already registered in the
 * options for that type. Otherwise it builds its own metadata, and on both paths it marks this
 * context as the originating resolver. The public properties near the end cache each type info on
 * first access. The signal-info write handler nests by calling other handlers directly, so the
 * output shape comes from these methods acting together.
 */
#pragma warning disable CS0162 // Unreachable code
#pragma warning disable CS0219 // Variable assigned but never used
#pragma warning disable CS8601 // Possible null reference assignment.
#pragma warning disable CS8602 // Possible null reference argument
#pragma warning disable CS8603 // Possible null reference return.
#pragma warning disable CS8604 // Possible null reference argument for parameter.
#pragma warning disable CS8620 // Argument cannot be used for parameter due to differences in the nullability of reference types.
#pragma warning disable CS8631 // The type cannot be used as type parameter in the generic type or method
#pragma warning disable CS8765 // Nullability of type of parameter doesn't match overridden member (possibly because of nullability attributes).
#pragma warning disable CA1508 // Avoid dead conditional code
#pragma warning disable CA1861 // Avoid constant arrays as arguments

namespace MonitorSwitcher.Core.Configuration
{
    internal sealed partial class DisplayProfileJsonContext : global::System.Text.Json.Serialization.JsonSerializerContext, global::System.Text.Json.Serialization.Metadata.IJsonTypeInfoResolver
    {
        /// <summary>
        /// Picks the converter for the target-status enum. If the options already hold a converter
        /// for this type, TryGetTypeInfoForRuntimeCustomConverter returns true and that type info
        /// is used unchanged. Otherwise a JsonStringEnumConverter is used, so values are written
        /// and read as enum member names instead of their underlying numbers.
        /// </summary>
        private global::System.Text.Json.Serialization.Metadata.JsonTypeInfo<global::MonitorSwitcher.Core.Interop.CCDWrapper.DisplayConfigTargetStatus> Create_DisplayConfigTargetStatus(global::System.Text.Json.JsonSerializerOptions options)
        {
            if (!TryGetTypeInfoForRuntimeCustomConverter<global::MonitorSwitcher.Core.Interop.CCDWrapper.DisplayConfigTargetStatus>(options, out global::System.Text.Json.Serialization.Metadata.JsonTypeInfo<global::MonitorSwitcher.Core.Interop.CCDWrapper.DisplayConfigTargetStatus> jsonTypeInfo))
            {
                // JsonStringEnumConverter<T> is a converter factory, so ExpandConverter turns it
                // into the concrete converter for this enum before CreateValueInfo can wrap it.
                global::System.Text.Json.Serialization.JsonConverter converter = ExpandConverter(typeof(global::MonitorSwitcher.Core.Interop.CCDWrapper.DisplayConfigTargetStatus), new global::System.Text.Json.Serialization.JsonStringEnumConverter<global::MonitorSwitcher.Core.Interop.CCDWrapper.DisplayConfigTargetStatus>(), options, true);
                jsonTypeInfo = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreateValueInfo<global::MonitorSwitcher.Core.Interop.CCDWrapper.DisplayConfigTargetStatus>(options, converter);
            }
            // Runs on both branches, so a type info taken from a runtime custom converter is also
            // tagged as coming from this context.
            jsonTypeInfo.OriginatingResolver = this;
            return jsonTypeInfo;
        }
        /// <summary>
        /// Follows the same path as the target-status enum: a converter registered in the options
        /// wins, and otherwise values are converted as member names by the string enum converter.
        /// </summary>
        private global::System.Text.Json.Serialization.Metadata.JsonTypeInfo<global::MonitorSwitcher.Core.Interop.CCDWrapper.DisplayConfigVideoOutputTechnology> Create_DisplayConfigVideoOutputTechnology(global::System.Text.Json.JsonSerializerOptions options)
        {
            if (!TryGetTypeInfoForRuntimeCustomConverter<global::MonitorSwitcher.Core.Interop.CCDWrapper.DisplayConfigVideoOutputTechnology>(options, out global::System.Text.Json.Serialization.Metadata.JsonTypeInfo<global::MonitorSwitcher.Core.Interop.CCDWrapper.DisplayConfigVideoOutputTechnology> jsonTypeInfo))
            {
                global::System.Text.Json.Serialization.JsonConverter converter = ExpandConverter(typeof(global::MonitorSwitcher.Core.Interop.CCDWrapper.DisplayConfigVideoOutputTechnology), new global::System.Text.Json.Serialization.JsonStringEnumConverter<global::MonitorSwitcher.Core.Interop.CCDWrapper.DisplayConfigVideoOutputTechnology>(), options, true);
                jsonTypeInfo = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreateValueInfo<global::MonitorSwitcher.Core.Interop.CCDWrapper.DisplayConfigVideoOutputTechnology>(options, converter);
            }
            jsonTypeInfo.OriginatingResolver = this;
            return jsonTypeInfo;
        }
        /// <summary>
        /// Describes the signal-info struct as a JSON object. The setters below use Unsafe.Unbox,
        /// which requires a value type. Deserialization starts from a default instance and then
        /// assigns fields one by one. Serialization can go through SerializeHandler, which writes
        /// the fields directly.
        /// </summary>
        private global::System.Text.Json.Serialization.Metadata.JsonTypeInfo<global::MonitorSwitcher.Core.Interop.CCDWrapper.DisplayConfigVideoSignalInfo> Create_DisplayConfigVideoSignalInfo(global::System.Text.Json.JsonSerializerOptions options)
        {
            if (!TryGetTypeInfoForRuntimeCustomConverter<global::MonitorSwitcher.Core.Interop.CCDWrapper.DisplayConfigVideoSignalInfo>(options, out global::System.Text.Json.Serialization.Metadata.JsonTypeInfo<global::MonitorSwitcher.Core.Interop.CCDWrapper.DisplayConfigVideoSignalInfo> jsonTypeInfo))
            {
                global::System.Text.Json.Serialization.Metadata.JsonObjectInfoValues<global::MonitorSwitcher.Core.Interop.CCDWrapper.DisplayConfigVideoSignalInfo> objectInfo = new global::System.Text.Json.Serialization.Metadata.JsonObjectInfoValues<global::MonitorSwitcher.Core.Interop.CCDWrapper.DisplayConfigVideoSignalInfo>
                {
                    // Supplies the blank instance that deserialization fills field by field. Any
                    // field missing from the JSON keeps its default value.
                    ObjectCreator = static () => new global::MonitorSwitcher.Core.Interop.CCDWrapper.DisplayConfigVideoSignalInfo(),
                    ObjectWithParameterizedConstructorCreator = null,
                    PropertyMetadataInitializer = _ => DisplayConfigVideoSignalInfoPropInit(options),
                    ConstructorParameterMetadataInitializer = null,
                    ConstructorAttributeProviderFactory = static () => typeof(global::MonitorSwitcher.Core.Interop.CCDWrapper.DisplayConfigVideoSignalInfo).GetConstructor(global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic, null, global::System.Array.Empty<global::System.Type>(), null),
                    SerializeHandler = DisplayConfigVideoSignalInfoSerializeHandler
                };

                jsonTypeInfo = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreateObjectInfo<global::MonitorSwitcher.Core.Interop.CCDWrapper.DisplayConfigVideoSignalInfo>(options, objectInfo);
                // Default number handling means numeric fields must appear as JSON numbers. A
                // quoted number such as "1000" for pixelRate is not accepted.
                jsonTypeInfo.NumberHandling = default;
            }
            jsonTypeInfo.OriginatingResolver = this;
            return jsonTypeInfo;
        }
        /// <summary>
        /// Returns the seven field descriptors for the signal-info struct, in the same order that
        /// the write handler emits them. Every entry has IsProperty false and IsPublic true, so
        /// each one maps a public field. If a field is added or removed, the array size, the
        /// indexes and the handler all have to change together.
        /// </summary>
        private static global::System.Text.Json.Serialization.Metadata.JsonPropertyInfo[] DisplayConfigVideoSignalInfoPropInit(global::System.Text.Json.JsonSerializerOptions options)
        {
            global::System.Text.Json.Serialization.Metadata.JsonPropertyInfo[] properties = new global::System.Text.Json.Serialization.Metadata.JsonPropertyInfo[7];

            // pixelRate is a long, so its value is carried at 64-bit width with no narrowing.
            var info0 = new global::System.Text.Json.Serialization.Metadata.JsonPropertyInfoValues<long>
            {
                IsProperty = false,
                IsPublic = true,
                IsVirtual = false,
                DeclaringType = typeof(global::MonitorSwitcher.Core.Interop.CCDWrapper.DisplayConfigVideoSignalInfo),
                Converter = null,
                Getter = static obj => ((global::MonitorSwitcher.Core.Interop.CCDWrapper.DisplayConfigVideoSignalInfo)obj).pixelRate,
                Setter = static (obj, value) => global::System.Runtime.CompilerServices.Unsafe.Unbox<global::MonitorSwitcher.Core.Interop.CCDWrapper.DisplayConfigVideoSignalInfo>(obj).pixelRate = value,
                IgnoreCondition = null,
                HasJsonInclude = false,
                IsExtensionData = false,
                NumberHandling = default,
                PropertyName = "pixelRate",
                JsonPropertyName = null,
                AttributeProviderFactory = static () => typeof(global::MonitorSwitcher.Core.Interop.CCDWrapper.DisplayConfigVideoSignalInfo).GetField("pixelRate", global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic)
            };
            properties[0] = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreatePropertyInfo<long>(options, info0);

            // hSyncFreq and vSyncFreq share the rational type, so both nest as the same object
            // shape.
            var info1 = new global::System.Text.Json.Serialization.Metadata.JsonPropertyInfoValues<global::MonitorSwitcher.Core.Interop.CCDWrapper.DisplayConfigRational>
            {
                IsProperty = false,
                IsPublic = true,
                IsVirtual = false,
                DeclaringType = typeof(global::MonitorSwitcher.Core.Interop.CCDWrapper.DisplayConfigVideoSignalInfo),
                Converter = null,
                Getter = static obj => ((global::MonitorSwitcher.Core.Interop.CCDWrapper.DisplayConfigVideoSignalInfo)obj).hSyncFreq,
                Setter = static (obj, value) => global::System.Runtime.CompilerServices.Unsafe.Unbox<global::MonitorSwitcher.Core.Interop.CCDWrapper.DisplayConfigVideoSignalInfo>(obj).hSyncFreq = value,
                IgnoreCondition = null,
                HasJsonInclude = false,
                IsExtensionData = false,
                NumberHandling = default,
                PropertyName = "hSyncFreq",
                JsonPropertyName = null,
                AttributeProviderFactory = static () => typeof(global::MonitorSwitcher.Core.Interop.CCDWrapper.DisplayConfigVideoSignalInfo).GetField("hSyncFreq", global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic)
            };
            // The converter comes from the options, because this descriptor's Converter is null.
            properties[1] = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreatePropertyInfo<global::MonitorSwitcher.Core.Interop.CCDWrapper.DisplayConfigRational>(options, info1);

            var info2 = new global::System.Text.Json.Serialization.Metadata.JsonPropertyInfoValues<global::MonitorSwitcher.Core.Interop.CCDWrapper.DisplayConfigRational>
            {
                IsProperty = false,
                IsPublic = true,
                IsVirtual = false,
                DeclaringType = typeof(global::MonitorSwitcher.Core.Interop.CCDWrapper.DisplayConfigVideoSignalInfo),
                Converter = null,
                Getter = static obj => ((global::MonitorSwitcher.Core.Interop.CCDWrapper.DisplayConfigVideoSignalInfo)obj).vSyncFreq,
                Setter = static (obj, value) => global::System.Runtime.CompilerServices.Unsafe.Unbox<global::MonitorSwitcher.Core.Interop.CCDWrapper.DisplayConfigVideoSignalInfo>(obj).vSyncFreq = value,
                IgnoreCondition = null,
                HasJsonInclude = false,
                IsExtensionData = false,
                NumberHandling = default,
                PropertyName = "vSyncFreq",
                JsonPropertyName = null,
                AttributeProviderFactory = static () => typeof(global::MonitorSwitcher.Core.Interop.CCDWrapper.DisplayConfigVideoSignalInfo).GetField("vSyncFreq", global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic)
            };
            properties[2] = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreatePropertyInfo<global::MonitorSwitcher.Core.Interop.CCDWrapper.DisplayConfigRational>(options, info2);

            // activeSize and totalSize both use the 2D region type and are written through the
            // same nested handler.
            var info3 = new global::System.Text.Json.Serialization.Metadata.JsonPropertyInfoValues<global::MonitorSwitcher.Core.Interop.CCDWrapper.DisplayConfig2DRegion>
            {
                IsProperty = false,
                IsPublic = true,
                IsVirtual = false,
                DeclaringType = typeof(global::MonitorSwitcher.Core.Interop.CCDWrapper.DisplayConfigVideoSignalInfo),
                Converter = null,
                Getter = static obj => ((global::MonitorSwitcher.Core.Interop.CCDWrapper.DisplayConfigVideoSignalInfo)obj).activeSize,
                Setter = static (obj, value) => global::System.Runtime.CompilerServices.Unsafe.Unbox<global::MonitorSwitcher.Core.Interop.CCDWrapper.DisplayConfigVideoSignalInfo>(obj).activeSize = value,
                IgnoreCondition = null,
                HasJsonInclude = false,
                IsExtensionData = false,
                NumberHandling = default,
                PropertyName = "activeSize",
                JsonPropertyName = null,
                AttributeProviderFactory = static () => typeof(global::MonitorSwitcher.Core.Interop.CCDWrapper.DisplayConfigVideoSignalInfo).GetField("activeSize", global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic)
            };
            properties[3] = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreatePropertyInfo<global::MonitorSwitcher.Core.Interop.CCDWrapper.DisplayConfig2DRegion>(options, info3);

            var info4 = new global::System.Text.Json.Serialization.Metadata.JsonPropertyInfoValues<global::MonitorSwitcher.Core.Interop.CCDWrapper.DisplayConfig2DRegion>
            {
                IsProperty = false,
                IsPublic = true,
                IsVirtual = false,
                DeclaringType = typeof(global::MonitorSwitcher.Core.Interop.CCDWrapper.DisplayConfigVideoSignalInfo),
                Converter = null,
                Getter = static obj => ((global::MonitorSwitcher.Core.Interop.CCDWrapper.DisplayConfigVideoSignalInfo)obj).totalSize,
                Setter = static (obj, value) => global::System.Runtime.CompilerServices.Unsafe.Unbox<global::MonitorSwitcher.Core.Interop.CCDWrapper.DisplayConfigVideoSignalInfo>(obj).totalSize = value,
                IgnoreCondition = null,
                HasJsonInclude = false,
                IsExtensionData = false,
                NumberHandling = default,
                PropertyName = "totalSize",
                JsonPropertyName = null,
                AttributeProviderFactory = static () => typeof(global::MonitorSwitcher.Core.Interop.CCDWrapper.DisplayConfigVideoSignalInfo).GetField("totalSize", global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic)
            };
            properties[4] = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreatePropertyInfo<global::MonitorSwitcher.Core.Interop.CCDWrapper.DisplayConfig2DRegion>(options, info4);

            // The video-standard field has no converter of its own here. It takes whatever
            // converter the options resolve for its type.
            var info5 = new global::System.Text.Json.Serialization.Metadata.JsonPropertyInfoValues<global::MonitorSwitcher.Core.Interop.CCDWrapper.D3DkmdtVideoSignalStandard>
            {
                IsProperty = false,
                IsPublic = true,
                IsVirtual = false,
                DeclaringType = typeof(global::MonitorSwitcher.Core.Interop.CCDWrapper.DisplayConfigVideoSignalInfo),
                Converter = null,
                Getter = static obj => ((global::MonitorSwitcher.Core.Interop.CCDWrapper.DisplayConfigVideoSignalInfo)obj).videoStandard,
                Setter = static (obj, value) => global::System.Runtime.CompilerServices.Unsafe.Unbox<global::MonitorSwitcher.Core.Interop.CCDWrapper.DisplayConfigVideoSignalInfo>(obj).videoStandard = value,
                IgnoreCondition = null,
                HasJsonInclude = false,
                IsExtensionData = false,
                NumberHandling = default,
                PropertyName = "videoStandard",
                JsonPropertyName = null,
                AttributeProviderFactory = static () => typeof(global::MonitorSwitcher.Core.Interop.CCDWrapper.DisplayConfigVideoSignalInfo).GetField("videoStandard", global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic)
            };
            properties[5] = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreatePropertyInfo<global::MonitorSwitcher.Core.Interop.CCDWrapper.D3DkmdtVideoSignalStandard>(options, info5);

            // This field is named with a capital S, unlike its neighbours. Without a naming policy
            // its JSON key is therefore "ScanLineOrdering", and incoming JSON has to match that
            // key.
            var info6 = new global::System.Text.Json.Serialization.Metadata.JsonPropertyInfoValues<global::MonitorSwitcher.Core.Interop.CCDWrapper.DisplayConfigScanLineOrdering>
            {
                IsProperty = false,
                IsPublic = true,
                IsVirtual = false,
                DeclaringType = typeof(global::MonitorSwitcher.Core.Interop.CCDWrapper.DisplayConfigVideoSignalInfo),
                Converter = null,
                Getter = static obj => ((global::MonitorSwitcher.Core.Interop.CCDWrapper.DisplayConfigVideoSignalInfo)obj).ScanLineOrdering,
                Setter = static (obj, value) => global::System.Runtime.CompilerServices.Unsafe.Unbox<global::MonitorSwitcher.Core.Interop.CCDWrapper.DisplayConfigVideoSignalInfo>(obj).ScanLineOrdering = value,
                IgnoreCondition = null,
                HasJsonInclude = false,
                IsExtensionData = false,
                NumberHandling = default,
                PropertyName = "ScanLineOrdering",
                JsonPropertyName = null,
                AttributeProviderFactory = static () => typeof(global::MonitorSwitcher.Core.Interop.CCDWrapper.DisplayConfigVideoSignalInfo).GetField("ScanLineOrdering", global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic)
            };
            // Index 6 is the last slot, which fills the seven-element array exactly.
            properties[6] = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreatePropertyInfo<global::MonitorSwitcher.Core.Interop.CCDWrapper.DisplayConfigScanLineOrdering>(options, info6);

            // Every slot from 0 to 6 has been assigned by this point, so no null entry reaches the
            // serializer.
            return properties;
        }
        /// <summary>
        /// Writes one signal-info value as a JSON object without per-field metadata lookups. Nested
        /// structs go straight to their own handlers, while the two enum fields go through
        /// JsonSerializer with this context's type infos, so the enum converters resolved for them
        /// are applied. The field order matches DisplayConfigVideoSignalInfoPropInit.
        /// </summary>
        private void DisplayConfigVideoSignalInfoSerializeHandler(global::System.Text.Json.Utf8JsonWriter writer, global::MonitorSwitcher.Core.Interop.CCDWrapper.DisplayConfigVideoSignalInfo value)
        {
            writer.WriteStartObject();
            // Uses a prepared property name with WriteNumber, so the long is written in a single
            // call.
            writer.WriteNumber(PropName_pixelRate, value.pixelRate);
            // The name is written here and the nested handler then writes the value object.
            // Together they produce "hSyncFreq": { ... }.
            writer.WritePropertyName(PropName_hSyncFreq);
            DisplayConfigRationalSerializeHandler(writer, value.hSyncFreq);
            writer.WritePropertyName(PropName_vSyncFreq);
            DisplayConfigRationalSerializeHandler(writer, value.vSyncFreq);
            writer.WritePropertyName(PropName_activeSize);
            DisplayConfig2DRegionSerializeHandler(writer, value.activeSize);
            writer.WritePropertyName(PropName_totalSize);
            DisplayConfig2DRegionSerializeHandler(writer, value.totalSize);
            writer.WritePropertyName(PropName_videoStandard);
            // Passes the context's cached type info rather than options. This keeps resolution
            // inside this context and uses its converter for that type.
            global::System.Text.Json.JsonSerializer.Serialize(writer, value.videoStandard, D3DkmdtVideoSignalStandard);
            writer.WritePropertyName(PropName_ScanLineOrdering);
            global::System.Text.Json.JsonSerializer.Serialize(writer, value.ScanLineOrdering, DisplayConfigScanLineOrdering);
            // Closes the object opened at the start. If a write step is skipped, the writer is
            // left with unbalanced nesting.
            writer.WriteEndObject();
        }
        /// <summary>
        /// Wraps the signal info in one more object level. For example, a target mode becomes {
        /// "targetVideoSignalInfo": { "pixelRate": ..., ... } }.
        /// </summary>
        private void DisplayConfigTargetModeSerializeHandler(global::System.Text.Json.Utf8JsonWriter writer, global::MonitorSwitcher.Core.Interop.CCDWrapper.DisplayConfigTargetMode value)
        {
            writer.WriteStartObject();
            writer.WritePropertyName(PropName_targetVideoSignalInfo);
            // Reuses the signal-info handler, so both paths produce identical nested output.
            DisplayConfigVideoSignalInfoSerializeHandler(writer, value.targetVideoSignalInfo);
            writer.WriteEndObject();
        }
        /// <summary>
        /// Resolves the type info on first access through Options.GetTypeInfo and stores it in the
        /// backing field with ??=. Later accesses return the stored instance without resolving
        /// again.
        /// </summary>
        public global::System.Text.Json.Serialization.Metadata.JsonTypeInfo<global::MonitorSwitcher.Core.Interop.CCDWrapper.DisplayConfigTargetStatus> DisplayConfigTargetStatus => _DisplayConfigTargetStatus ??= (global::System.Text.Json.Serialization.Metadata.JsonTypeInfo<global::MonitorSwitcher.Core.Interop.CCDWrapper.DisplayConfigTargetStatus>)Options.GetTypeInfo(typeof(global::MonitorSwitcher.Core.Interop.CCDWrapper.DisplayConfigTargetStatus));
        public global::System.Text.Json.Serialization.Metadata.JsonTypeInfo<global::MonitorSwitcher.Core.Interop.CCDWrapper.DisplayConfigVideoOutputTechnology> DisplayConfigVideoOutputTechnology => _DisplayConfigVideoOutputTechnology ??= (global::System.Text.Json.Serialization.Metadata.JsonTypeInfo<global::MonitorSwitcher.Core.Interop.CCDWrapper.DisplayConfigVideoOutputTechnology>)Options.GetTypeInfo(typeof(global::MonitorSwitcher.Core.Interop.CCDWrapper.DisplayConfigVideoOutputTechnology));
        /// <summary>
        /// The cast assumes the options return the typed JsonTypeInfo for LUID. Any other result
        /// makes the cast throw InvalidCastException.
        /// </summary>
        public global::System.Text.Json.Serialization.Metadata.JsonTypeInfo<global::MonitorSwitcher.Core.Interop.CCDWrapper.LUID> LUID => _LUID ??= (global::System.Text.Json.Serialization.Metadata.JsonTypeInfo<global::MonitorSwitcher.Core.Interop.CCDWrapper.LUID>)Options.GetTypeInfo(typeof(global::MonitorSwitcher.Core.Interop.CCDWrapper.LUID));

        /// <summary>
        /// Builds object metadata for LUID in the same way as for the signal info: a converter
        /// registered in the options takes priority, and otherwise a default instance is created
        /// and filled from LUIDPropInit's descriptors.
        /// </summary>
        private global::System.Text.Json.Serialization.Metadata.JsonTypeInfo<global::MonitorSwitcher.Core.Interop.CCDWrapper.LUID> Create_LUID(global::System.Text.Json.JsonSerializerOptions options)
        {
            if (!TryGetTypeInfoForRuntimeCustomConverter<global::MonitorSwitcher.Core.Interop.CCDWrapper.LUID>(options, out global::System.Text.Json.Serialization.Metadata.JsonTypeInfo<global::MonitorSwitcher.Core.Interop.CCDWrapper.LUID> jsonTypeInfo))
            {
                global::System.Text.Json.Serialization.Metadata.JsonObjectInfoValues<global::MonitorSwitcher.Core.Interop.CCDWrapper.LUID> objectInfo = new global::System.Text.Json.Serialization.Metadata.JsonObjectInfoValues<global::MonitorSwitcher.Core.Interop.CCDWrapper.LUID>
                {
                    // A LUID is deserialized by starting from a default value and assigning its
                    // fields from the JSON.
                    ObjectCreator = static () => new global::MonitorSwitcher.Core.Interop.CCDWrapper.LUID(),
                    ObjectWithParameterizedConstructorCreator = null,
                    PropertyMetadataInitializer = _ => LUIDPropInit(options),
                    ConstructorParameterMetadataInitializer = null,
                    ConstructorAttributeProviderFactory = static () => typeof(global::MonitorSwitcher.Core.Interop.CCDWrapper.LUID).GetConstructor(global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic, null, global::System.Array.Empty<global::System.Type>(), null),
                    SerializeHandler = LUIDSerializeHandler
                };

                jsonTypeInfo = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreateObjectInfo<global::MonitorSwitcher.Core.Interop.CCDWrapper.LUID>(options, objectInfo);
                // Keeps strict numeric handling, so LUID parts must be written as JSON numbers
                // rather than quoted strings.
                jsonTypeInfo.NumberHandling = default;
            }
            // Runs on both branches, matching the other Create_ methods, so every returned type
            // info points back to this context.
            jsonTypeInfo.OriginatingResolver = this;
            return jsonTypeInfo;
        }
    }
}
#pragma warning restore CA1861
#pragma warning restore CA1508
#pragma warning restore CS8765
#pragma warning restore CS8620
#pragma warning restore CS8604
#pragma warning restore CS8603
#pragma warning restore CS8602
#pragma warning restore CS8601
#pragma warning restore CS0219
#pragma warning restore CS0162
