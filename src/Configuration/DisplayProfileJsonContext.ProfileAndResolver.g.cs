#nullable enable
#pragma warning disable CS0618 // Suppress warnings about obsolete properties (JsonSerializerOptions.TypeInfoResolver)
#pragma warning disable CA1308 // Normalize strings to uppercase

namespace MonitorSwitcher.Core.Configuration
{
    using System;
    using System.Text.Json;
    using System.Text.Json.Serialization;
    using System.Text.Json.Serialization.Metadata;

    ///<summary>
    ///Source context for source generation of the specified types.
    ///</summary>
    internal sealed partial class DisplayProfileJsonContext : JsonSerializerContext, IJsonTypeInfoResolver
    {

        protected override JsonSerializerOptions? GeneratedSerializerOptions { get; } = s_defaultOptions;

        public DisplayProfileJsonContext(JsonSerializerOptions options) : base(options)
        {
        }

#pragma warning disable CS0649 // Suppress warnings about uninitialized private statics without the Required modifier.
        private static JsonPropertyInfo[] DisplayProfilePropInit(JsonSerializerOptions options)
        {
            var properties = new JsonPropertyInfo[7];
            var info0 = new JsonPropertyInfoValues<MonitorSwitcher.Core.Interop.CCDWrapper.DisplayConfigPathInfo[]>
            {
                IsProperty = true,
                IsPublic = true,
                IsVirtual = false,
                DeclaringType = typeof(global::MonitorSwitcher.Core.Profiles.DisplayProfile),
                Converter = null,
                Getter = static obj => ((global::MonitorSwitcher.Core.Profiles.DisplayProfile)obj).pathInfoArray,
                Setter = static (obj, value) => ((global::MonitorSwitcher.Core.Profiles.DisplayProfile)obj).pathInfoArray = value!,
                IgnoreCondition = null,
                HasJsonInclude = false,
                IsExtensionData = false,
                NumberHandling = null,
                PropertyName = "pathInfoArray",
                JsonPropertyName = null,
                AttributeProviderFactory = static () => typeof(global::MonitorSwitcher.Core.Profiles.DisplayProfile).GetProperty("pathInfoArray", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance, null, typeof(global::MonitorSwitcher.Core.Interop.CCDWrapper.DisplayConfigPathInfo[]), global::System.Array.Empty<global::System.Type>(), null),
            };
            properties[0] = JsonMetadataServices.CreatePropertyInfo(options, info0);
            properties[0].IsGetNullable = false;
            properties[0].IsSetNullable = false;
            var info1 = new JsonPropertyInfoValues<MonitorSwitcher.Core.Interop.CCDWrapper.DisplayConfigModeInfo[]>
            {
                IsProperty = true,
                IsPublic = true,
                IsVirtual = false,
                DeclaringType = typeof(global::MonitorSwitcher.Core.Profiles.DisplayProfile),
                Converter = null,
                Getter = static obj => ((global::MonitorSwitcher.Core.Profiles.DisplayProfile)obj).modeInfoArray,
                Setter = static (obj, value) => ((global::MonitorSwitcher.Core.Profiles.DisplayProfile)obj).modeInfoArray = value!,
                IgnoreCondition = null,
                HasJsonInclude = false,
                IsExtensionData = false,
                NumberHandling = null,
                PropertyName = "modeInfoArray",
                JsonPropertyName = null,
                AttributeProviderFactory = static () => typeof(global::MonitorSwitcher.Core.Profiles.DisplayProfile).GetProperty("modeInfoArray", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance, null, typeof(global::MonitorSwitcher.Core.Interop.CCDWrapper.DisplayConfigModeInfo[]), global::System.Array.Empty<global::System.Type>(), null),
            };
            properties[1] = JsonMetadataServices.CreatePropertyInfo(options, info1);
            properties[1].IsGetNullable = false;
            properties[1].IsSetNullable = false;
            var info2 = new JsonPropertyInfoValues<MonitorSwitcher.Core.Interop.CCDWrapper.MonitorAdditionalInfo[]>
            {
                IsProperty = true,
                IsPublic = true,
                IsVirtual = false,
                DeclaringType = typeof(global::MonitorSwitcher.Core.Profiles.DisplayProfile),
                Converter = null,
                Getter = static obj => ((global::MonitorSwitcher.Core.Profiles.DisplayProfile)obj).additionalInfo,
                Setter = static (obj, value) => ((global::MonitorSwitcher.Core.Profiles.DisplayProfile)obj).additionalInfo = value!,
                IgnoreCondition = null,
                HasJsonInclude = false,
                IsExtensionData = false,
                NumberHandling = null,
                PropertyName = "additionalInfo",
                JsonPropertyName = null,
                AttributeProviderFactory = static () => typeof(global::MonitorSwitcher.Core.Profiles.DisplayProfile).GetProperty("additionalInfo", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance, null, typeof(global::MonitorSwitcher.Core.Interop.CCDWrapper.MonitorAdditionalInfo[]), global::System.Array.Empty<global::System.Type>(), null),
            };
            properties[2] = JsonMetadataServices.CreatePropertyInfo(options, info2);
            properties[2].IsGetNullable = false;
            properties[2].IsSetNullable = false;
            var info3 = new JsonPropertyInfoValues<MonitorSwitcher.Core.Interop.CCDWrapper.MonitorHdrInfo[]>
            {
                IsProperty = true,
                IsPublic = true,
                IsVirtual = false,
                DeclaringType = typeof(global::MonitorSwitcher.Core.Profiles.DisplayProfile),
                Converter = null,
                Getter = static obj => ((global::MonitorSwitcher.Core.Profiles.DisplayProfile)obj).hdrInfo,
                Setter = static (obj, value) => ((global::MonitorSwitcher.Core.Profiles.DisplayProfile)obj).hdrInfo = value!,
                IgnoreCondition = JsonIgnoreCondition.WhenWritingNull,
                HasJsonInclude = false,
                IsExtensionData = false,
                NumberHandling = null,
                PropertyName = "hdrInfo",
                JsonPropertyName = null,
                AttributeProviderFactory = static () => typeof(global::MonitorSwitcher.Core.Profiles.DisplayProfile).GetProperty("hdrInfo", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance, null, typeof(global::MonitorSwitcher.Core.Interop.CCDWrapper.MonitorHdrInfo[]), global::System.Array.Empty<global::System.Type>(), null),
            };
            properties[3] = JsonMetadataServices.CreatePropertyInfo(options, info3);
            var info4 = new JsonPropertyInfoValues<MonitorSwitcher.Core.Interop.CCDWrapper.MonitorScaleInfo[]>
            {
                IsProperty = true,
                IsPublic = true,
                IsVirtual = false,
                DeclaringType = typeof(global::MonitorSwitcher.Core.Profiles.DisplayProfile),
                Converter = null,
                Getter = static obj => ((global::MonitorSwitcher.Core.Profiles.DisplayProfile)obj).scaleInfo,
                Setter = static (obj, value) => ((global::MonitorSwitcher.Core.Profiles.DisplayProfile)obj).scaleInfo = value!,
                IgnoreCondition = JsonIgnoreCondition.WhenWritingNull,
                HasJsonInclude = false,
                IsExtensionData = false,
                NumberHandling = null,
                PropertyName = "scaleInfo",
                JsonPropertyName = null,
                AttributeProviderFactory = static () => typeof(global::MonitorSwitcher.Core.Profiles.DisplayProfile).GetProperty("scaleInfo", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance, null, typeof(global::MonitorSwitcher.Core.Interop.CCDWrapper.MonitorScaleInfo[]), global::System.Array.Empty<global::System.Type>(), null),
            };
            properties[4] = JsonMetadataServices.CreatePropertyInfo(options, info4);
            var info5 = new JsonPropertyInfoValues<bool?>
            {
                IsProperty = true,
                IsPublic = true,
                IsVirtual = false,
                DeclaringType = typeof(global::MonitorSwitcher.Core.Profiles.DisplayProfile),
                Converter = null,
                Getter = static obj => ((global::MonitorSwitcher.Core.Profiles.DisplayProfile)obj).autoApply,
                Setter = static (obj, value) => ((global::MonitorSwitcher.Core.Profiles.DisplayProfile)obj).autoApply = value!,
                IgnoreCondition = JsonIgnoreCondition.WhenWritingNull,
                HasJsonInclude = false,
                IsExtensionData = false,
                NumberHandling = null,
                PropertyName = "autoApply",
                JsonPropertyName = null,
                AttributeProviderFactory = static () => typeof(global::MonitorSwitcher.Core.Profiles.DisplayProfile).GetProperty("autoApply", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance, null, typeof(bool?), global::System.Array.Empty<global::System.Type>(), null),
            };
            properties[5] = JsonMetadataServices.CreatePropertyInfo(options, info5);
            var info6 = new JsonPropertyInfoValues<string?>
            {
                IsProperty = true,
                IsPublic = true,
                IsVirtual = false,
                DeclaringType = typeof(global::MonitorSwitcher.Core.Profiles.DisplayProfile),
                Converter = null,
                Getter = static obj => ((global::MonitorSwitcher.Core.Profiles.DisplayProfile)obj).sceneName,
                Setter = static (obj, value) => ((global::MonitorSwitcher.Core.Profiles.DisplayProfile)obj).sceneName = value!,
                IgnoreCondition = JsonIgnoreCondition.WhenWritingNull,
                HasJsonInclude = false,
                IsExtensionData = false,
                NumberHandling = null,
                PropertyName = "sceneName",
                JsonPropertyName = null,
                AttributeProviderFactory = static () => typeof(global::MonitorSwitcher.Core.Profiles.DisplayProfile).GetProperty("sceneName", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance, null, typeof(string), global::System.Array.Empty<global::System.Type>(), null),
            };
            properties[6] = JsonMetadataServices.CreatePropertyInfo(options, info6);
            return properties;
        }

        private void DisplayProfileSerializeHandler(Utf8JsonWriter writer, global::MonitorSwitcher.Core.Profiles.DisplayProfile? value)
        {
            if (value is null)
            {
                writer.WriteNullValue();
                return;
            }

            writer.WriteStartObject();
            writer.WritePropertyName(PropName_pathInfoArray);
            DisplayConfigPathInfoArraySerializeHandler(writer, value.pathInfoArray);
            writer.WritePropertyName(PropName_modeInfoArray);
            DisplayConfigModeInfoArraySerializeHandler(writer, value.modeInfoArray);
            writer.WritePropertyName(PropName_additionalInfo);
            MonitorAdditionalInfoArraySerializeHandler(writer, value.additionalInfo);
            var __value_hdrInfo = value.hdrInfo;
            if (__value_hdrInfo != null)
            {
                writer.WritePropertyName(PropName_hdrInfo);
                MonitorHdrInfoArraySerializeHandler(writer, __value_hdrInfo);
            }
            var __value_scaleInfo = value.scaleInfo;
            if (__value_scaleInfo != null)
            {
                writer.WritePropertyName(PropName_scaleInfo);
                MonitorScaleInfoArraySerializeHandler(writer, __value_scaleInfo);
            }
            var __value_autoApply = value.autoApply;
            if (__value_autoApply != null)
            {
                writer.WritePropertyName(PropName_autoApply);
                JsonSerializer.Serialize(writer, __value_autoApply, NullableBoolean);
            }
            var __value_sceneName = value.sceneName;
            if (__value_sceneName != null)
            {
                writer.WriteString(PropName_sceneName, __value_sceneName);
            }

            writer.WriteEndObject();
        }
#pragma warning restore CS0649

        private JsonTypeInfo<int> Create_Int32(JsonSerializerOptions options)
        {
            if (!TryGetTypeInfoForRuntimeCustomConverter<int>(options, out JsonTypeInfo<int> jsonTypeInfo))
            {
                jsonTypeInfo = JsonMetadataServices.CreateValueInfo<int>(options, JsonMetadataServices.Int32Converter);
            }

            jsonTypeInfo.OriginatingResolver = this;
            return jsonTypeInfo;
        }

        private JsonTypeInfo<long> Create_Int64(JsonSerializerOptions options)
        {
            if (!TryGetTypeInfoForRuntimeCustomConverter<long>(options, out JsonTypeInfo<long> jsonTypeInfo))
            {
                jsonTypeInfo = JsonMetadataServices.CreateValueInfo<long>(options, JsonMetadataServices.Int64Converter);
            }

            jsonTypeInfo.OriginatingResolver = this;
            return jsonTypeInfo;
        }

        private JsonTypeInfo<string> Create_String(JsonSerializerOptions options)
        {
            if (!TryGetTypeInfoForRuntimeCustomConverter<string>(options, out JsonTypeInfo<string> jsonTypeInfo))
            {
                jsonTypeInfo = JsonMetadataServices.CreateValueInfo<string>(options, JsonMetadataServices.StringConverter);
            }

            jsonTypeInfo.OriginatingResolver = this;
            return jsonTypeInfo;
        }

        private JsonTypeInfo<uint> Create_UInt32(JsonSerializerOptions options)
        {
            if (!TryGetTypeInfoForRuntimeCustomConverter<uint>(options, out JsonTypeInfo<uint> jsonTypeInfo))
            {
                jsonTypeInfo = JsonMetadataServices.CreateValueInfo<uint>(options, JsonMetadataServices.UInt32Converter);
            }

            jsonTypeInfo.OriginatingResolver = this;
            return jsonTypeInfo;
        }

        private JsonTypeInfo<ushort> Create_UInt16(JsonSerializerOptions options)
        {
            if (!TryGetTypeInfoForRuntimeCustomConverter<ushort>(options, out JsonTypeInfo<ushort> jsonTypeInfo))
            {
                jsonTypeInfo = JsonMetadataServices.CreateValueInfo<ushort>(options, JsonMetadataServices.UInt16Converter);
            }

            jsonTypeInfo.OriginatingResolver = this;
            return jsonTypeInfo;
        }

        private static bool TryGetTypeInfoForRuntimeCustomConverter<TJsonMetadataType>(JsonSerializerOptions options, out JsonTypeInfo<TJsonMetadataType> jsonTypeInfo)
        {
            JsonConverter? converter = GetRuntimeConverterForType(typeof(TJsonMetadataType), options);
            if (converter != null)
            {
                jsonTypeInfo = JsonMetadataServices.CreateValueInfo<TJsonMetadataType>(options, converter);
                return true;
            }

            jsonTypeInfo = null!;
            return false;
        }

        private static JsonConverter? GetRuntimeConverterForType(Type type, JsonSerializerOptions options)
        {
            for (int i = 0; i < options.Converters.Count; i++)
            {
                JsonConverter? converter = options.Converters[i];
                if (converter?.CanConvert(type) == true)
                {
                    return ExpandConverter(type, converter, options, validateCanConvert: false);
                }
            }

            return null;
        }

        private static JsonConverter ExpandConverter(Type type, JsonConverter converter, JsonSerializerOptions options, bool validateCanConvert = true)
        {
            if (validateCanConvert && !converter.CanConvert(type))
            {
                throw new InvalidOperationException(string.Format("The converter '{0}' is not compatible with the type '{1}'.", converter.GetType(), type));
            }

            if (converter is JsonConverterFactory factory)
            {
                converter = factory.CreateConverter(type, options)!;
                if (converter is null || converter is JsonConverterFactory)
                {
                    throw new InvalidOperationException(string.Format("The converter '{0}' cannot return null or a JsonConverterFactory instance.", factory.GetType()));
                }
            }

            return converter;
        }

        public override JsonTypeInfo? GetTypeInfo(Type type)
        {
            Options.TryGetTypeInfo(type, out JsonTypeInfo? typeInfo);
            return typeInfo;
        }

        JsonTypeInfo? IJsonTypeInfoResolver.GetTypeInfo(Type type, JsonSerializerOptions options)
        {
            if (type == typeof(bool))
            {
                return Create_Boolean(options);
            }
            if (type == typeof(bool?))
            {
                return Create_NullableBoolean(options);
            }
            if (type == typeof(global::MonitorSwitcher.Core.Interop.CCDWrapper.D3DkmdtVideoSignalStandard))
            {
                return Create_D3DkmdtVideoSignalStandard(options);
            }
            if (type == typeof(global::MonitorSwitcher.Core.Interop.CCDWrapper.DisplayConfig2DRegion))
            {
                return Create_DisplayConfig2DRegion(options);
            }
            if (type == typeof(global::MonitorSwitcher.Core.Interop.CCDWrapper.DisplayConfigModeInfo))
            {
                return Create_DisplayConfigModeInfo(options);
            }
            if (type == typeof(global::MonitorSwitcher.Core.Interop.CCDWrapper.DisplayConfigModeInfo[]))
            {
                return Create_DisplayConfigModeInfoArray(options);
            }
            if (type == typeof(global::MonitorSwitcher.Core.Interop.CCDWrapper.DisplayConfigModeInfoType))
            {
                return Create_DisplayConfigModeInfoType(options);
            }
            if (type == typeof(global::MonitorSwitcher.Core.Interop.CCDWrapper.DisplayConfigPathInfo))
            {
                return Create_DisplayConfigPathInfo(options);
            }
            if (type == typeof(global::MonitorSwitcher.Core.Interop.CCDWrapper.DisplayConfigPathInfo[]))
            {
                return Create_DisplayConfigPathInfoArray(options);
            }
            if (type == typeof(global::MonitorSwitcher.Core.Interop.CCDWrapper.DisplayConfigPathSourceInfo))
            {
                return Create_DisplayConfigPathSourceInfo(options);
            }
            if (type == typeof(global::MonitorSwitcher.Core.Interop.CCDWrapper.DisplayConfigPathTargetInfo))
            {
                return Create_DisplayConfigPathTargetInfo(options);
            }
            if (type == typeof(global::MonitorSwitcher.Core.Interop.CCDWrapper.DisplayConfigPixelFormat))
            {
                return Create_DisplayConfigPixelFormat(options);
            }
            if (type == typeof(global::MonitorSwitcher.Core.Interop.CCDWrapper.DisplayConfigRational))
            {
                return Create_DisplayConfigRational(options);
            }
            if (type == typeof(global::MonitorSwitcher.Core.Interop.CCDWrapper.DisplayConfigRotation))
            {
                return Create_DisplayConfigRotation(options);
            }
            if (type == typeof(global::MonitorSwitcher.Core.Interop.CCDWrapper.DisplayConfigScaling))
            {
                return Create_DisplayConfigScaling(options);
            }
            if (type == typeof(global::MonitorSwitcher.Core.Interop.CCDWrapper.DisplayConfigScanLineOrdering))
            {
                return Create_DisplayConfigScanLineOrdering(options);
            }
            if (type == typeof(global::MonitorSwitcher.Core.Interop.CCDWrapper.DisplayConfigSourceMode))
            {
                return Create_DisplayConfigSourceMode(options);
            }
            if (type == typeof(global::MonitorSwitcher.Core.Interop.CCDWrapper.DisplayConfigSourceStatus))
            {
                return Create_DisplayConfigSourceStatus(options);
            }
            if (type == typeof(global::MonitorSwitcher.Core.Interop.CCDWrapper.DisplayConfigTargetMode))
            {
                return Create_DisplayConfigTargetMode(options);
            }
            if (type == typeof(global::MonitorSwitcher.Core.Interop.CCDWrapper.DisplayConfigTargetStatus))
            {
                return Create_DisplayConfigTargetStatus(options);
            }
            if (type == typeof(global::MonitorSwitcher.Core.Interop.CCDWrapper.DisplayConfigVideoOutputTechnology))
            {
                return Create_DisplayConfigVideoOutputTechnology(options);
            }
            if (type == typeof(global::MonitorSwitcher.Core.Interop.CCDWrapper.DisplayConfigVideoSignalInfo))
            {
                return Create_DisplayConfigVideoSignalInfo(options);
            }
            if (type == typeof(global::MonitorSwitcher.Core.Interop.CCDWrapper.LUID))
            {
                return Create_LUID(options);
            }
            if (type == typeof(global::MonitorSwitcher.Core.Interop.CCDWrapper.MonitorAdditionalInfo))
            {
                return Create_MonitorAdditionalInfo(options);
            }
            if (type == typeof(global::MonitorSwitcher.Core.Interop.CCDWrapper.MonitorAdditionalInfo[]))
            {
                return Create_MonitorAdditionalInfoArray(options);
            }
            if (type == typeof(global::MonitorSwitcher.Core.Interop.CCDWrapper.MonitorHdrInfo))
            {
                return Create_MonitorHdrInfo(options);
            }
            if (type == typeof(global::MonitorSwitcher.Core.Interop.CCDWrapper.MonitorHdrInfo[]))
            {
                return Create_MonitorHdrInfoArray(options);
            }
            if (type == typeof(global::MonitorSwitcher.Core.Interop.CCDWrapper.MonitorScaleInfo))
            {
                return Create_MonitorScaleInfo(options);
            }
            if (type == typeof(global::MonitorSwitcher.Core.Interop.CCDWrapper.MonitorScaleInfo[]))
            {
                return Create_MonitorScaleInfoArray(options);
            }
            if (type == typeof(global::MonitorSwitcher.Core.Interop.CCDWrapper.PointL))
            {
                return Create_PointL(options);
            }
            if (type == typeof(global::MonitorSwitcher.Core.Profiles.DisplayProfile))
            {
                return Create_DisplayProfile(options);
            }
            if (type == typeof(int))
            {
                return Create_Int32(options);
            }
            if (type == typeof(long))
            {
                return Create_Int64(options);
            }
            if (type == typeof(string))
            {
                return Create_String(options);
            }
            if (type == typeof(uint))
            {
                return Create_UInt32(options);
            }
            if (type == typeof(ushort))
            {
                return Create_UInt16(options);
            }
            return null;
        }
    }
}

#pragma warning restore CS0618
#pragma warning restore CA1308
#nullable restore
