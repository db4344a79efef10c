namespace MonitorSwitcher.Core.Configuration
{
    using static MonitorSwitcher.Core.Interop.CCDWrapper;
    using MonitorSwitcher.Core.Profiles;
    using System;
    using System.Text.Json;
    using System.Text.Json.Serialization;
    using System.Text.Json.Serialization.Metadata;

    internal sealed partial class DisplayProfileJsonContext : JsonSerializerContext, IJsonTypeInfoResolver
    {
        private static JsonPropertyInfo[] LUIDPropInit(JsonSerializerOptions options)
        {
            var properties = new JsonPropertyInfo[2];

            var info0 = new JsonPropertyInfoValues<uint>
            {
                IsProperty = false,
                IsPublic = true,
                IsVirtual = false,
                DeclaringType = typeof(global::MonitorSwitcher.Core.Interop.CCDWrapper.LUID),
                Converter = null,
                Getter = static obj => ((global::MonitorSwitcher.Core.Interop.CCDWrapper.LUID)obj).LowPart,
                Setter = static (obj, value) => global::System.Runtime.CompilerServices.Unsafe.Unbox<global::MonitorSwitcher.Core.Interop.CCDWrapper.LUID>(obj).LowPart = value,
                IgnoreCondition = default,
                HasJsonInclude = false,
                IsExtensionData = false,
                NumberHandling = default,
                PropertyName = "LowPart",
                JsonPropertyName = null,
                AttributeProviderFactory = static () => typeof(global::MonitorSwitcher.Core.Interop.CCDWrapper.LUID).GetField("LowPart", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public)
            };

            properties[0] = JsonMetadataServices.CreatePropertyInfo(options, info0);

            var info1 = new JsonPropertyInfoValues<uint>
            {
                IsProperty = false,
                IsPublic = true,
                IsVirtual = false,
                DeclaringType = typeof(global::MonitorSwitcher.Core.Interop.CCDWrapper.LUID),
                Converter = null,
                Getter = static obj => ((global::MonitorSwitcher.Core.Interop.CCDWrapper.LUID)obj).HighPart,
                Setter = static (obj, value) => global::System.Runtime.CompilerServices.Unsafe.Unbox<global::MonitorSwitcher.Core.Interop.CCDWrapper.LUID>(obj).HighPart = value,
                IgnoreCondition = default,
                HasJsonInclude = false,
                IsExtensionData = false,
                NumberHandling = default,
                PropertyName = "HighPart",
                JsonPropertyName = null,
                AttributeProviderFactory = static () => typeof(global::MonitorSwitcher.Core.Interop.CCDWrapper.LUID).GetField("HighPart", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public)
            };

            properties[1] = JsonMetadataServices.CreatePropertyInfo(options, info1);

            return properties;
        }

        private void LUIDSerializeHandler(Utf8JsonWriter writer, global::MonitorSwitcher.Core.Interop.CCDWrapper.LUID value)
        {
            writer.WriteStartObject();

            writer.WriteNumber(PropName_LowPart, value.LowPart);
            writer.WriteNumber(PropName_HighPart, value.HighPart);

            writer.WriteEndObject();
        }

        private JsonTypeInfo<global::MonitorSwitcher.Core.Interop.CCDWrapper.MonitorAdditionalInfo> Create_MonitorAdditionalInfo(JsonSerializerOptions options)
        {
            if (!TryGetTypeInfoForRuntimeCustomConverter<global::MonitorSwitcher.Core.Interop.CCDWrapper.MonitorAdditionalInfo>(options, out JsonTypeInfo<global::MonitorSwitcher.Core.Interop.CCDWrapper.MonitorAdditionalInfo> jsonTypeInfo))
            {
                var objectInfo = new JsonObjectInfoValues<global::MonitorSwitcher.Core.Interop.CCDWrapper.MonitorAdditionalInfo>
                {
                    ObjectCreator = () => default,
                    ObjectWithParameterizedConstructorCreator = null,
                    PropertyMetadataInitializer = _ => MonitorAdditionalInfoPropInit(options),
                    ConstructorParameterMetadataInitializer = null,
                    ConstructorAttributeProviderFactory = static () => typeof(global::MonitorSwitcher.Core.Interop.CCDWrapper.MonitorAdditionalInfo).GetConstructor(System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public, null, global::System.Array.Empty<global::System.Type>(), null),
                    SerializeHandler = MonitorAdditionalInfoSerializeHandler
                };

                jsonTypeInfo = JsonMetadataServices.CreateObjectInfo<global::MonitorSwitcher.Core.Interop.CCDWrapper.MonitorAdditionalInfo>(options, objectInfo);
                jsonTypeInfo.NumberHandling = default;
            }

            jsonTypeInfo.OriginatingResolver = this;
            return jsonTypeInfo;
        }
        private static JsonPropertyInfo[] MonitorAdditionalInfoPropInit(JsonSerializerOptions options)
        {
            var properties = new JsonPropertyInfo[5];

            var info0 = new JsonPropertyInfoValues<ushort>
            {
                IsProperty = true,
                IsPublic = true,
                IsVirtual = false,
                DeclaringType = typeof(global::MonitorSwitcher.Core.Interop.CCDWrapper.MonitorAdditionalInfo),
                Converter = null,
                Getter = static obj => ((global::MonitorSwitcher.Core.Interop.CCDWrapper.MonitorAdditionalInfo)obj).manufactureId,
                Setter = static (obj, value) => global::System.Runtime.CompilerServices.Unsafe.Unbox<global::MonitorSwitcher.Core.Interop.CCDWrapper.MonitorAdditionalInfo>(obj).manufactureId = value,
                IgnoreCondition = default,
                HasJsonInclude = false,
                IsExtensionData = false,
                NumberHandling = default,
                PropertyName = "manufactureId",
                JsonPropertyName = null,
                AttributeProviderFactory = static () => typeof(global::MonitorSwitcher.Core.Interop.CCDWrapper.MonitorAdditionalInfo).GetProperty("manufactureId", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public, null, typeof(ushort), global::System.Array.Empty<global::System.Type>(), null)
            };

            properties[0] = JsonMetadataServices.CreatePropertyInfo(options, info0);

            var info1 = new JsonPropertyInfoValues<ushort>
            {
                IsProperty = true,
                IsPublic = true,
                IsVirtual = false,
                DeclaringType = typeof(global::MonitorSwitcher.Core.Interop.CCDWrapper.MonitorAdditionalInfo),
                Converter = null,
                Getter = static obj => ((global::MonitorSwitcher.Core.Interop.CCDWrapper.MonitorAdditionalInfo)obj).productCodeId,
                Setter = static (obj, value) => global::System.Runtime.CompilerServices.Unsafe.Unbox<global::MonitorSwitcher.Core.Interop.CCDWrapper.MonitorAdditionalInfo>(obj).productCodeId = value,
                IgnoreCondition = default,
                HasJsonInclude = false,
                IsExtensionData = false,
                NumberHandling = default,
                PropertyName = "productCodeId",
                JsonPropertyName = null,
                AttributeProviderFactory = static () => typeof(global::MonitorSwitcher.Core.Interop.CCDWrapper.MonitorAdditionalInfo).GetProperty("productCodeId", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public, null, typeof(ushort), global::System.Array.Empty<global::System.Type>(), null)
            };

            properties[1] = JsonMetadataServices.CreatePropertyInfo(options, info1);

            var info2 = new JsonPropertyInfoValues<bool>
            {
                IsProperty = true,
                IsPublic = true,
                IsVirtual = false,
                DeclaringType = typeof(global::MonitorSwitcher.Core.Interop.CCDWrapper.MonitorAdditionalInfo),
                Converter = null,
                Getter = static obj => ((global::MonitorSwitcher.Core.Interop.CCDWrapper.MonitorAdditionalInfo)obj).valid,
                Setter = static (obj, value) => global::System.Runtime.CompilerServices.Unsafe.Unbox<global::MonitorSwitcher.Core.Interop.CCDWrapper.MonitorAdditionalInfo>(obj).valid = value,
                IgnoreCondition = default,
                HasJsonInclude = false,
                IsExtensionData = false,
                NumberHandling = default,
                PropertyName = "valid",
                JsonPropertyName = null,
                AttributeProviderFactory = static () => typeof(global::MonitorSwitcher.Core.Interop.CCDWrapper.MonitorAdditionalInfo).GetProperty("valid", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public, null, typeof(bool), global::System.Array.Empty<global::System.Type>(), null)
            };

            properties[2] = JsonMetadataServices.CreatePropertyInfo(options, info2);

            var info3 = new JsonPropertyInfoValues<string>
            {
                IsProperty = false,
                IsPublic = true,
                IsVirtual = false,
                DeclaringType = typeof(global::MonitorSwitcher.Core.Interop.CCDWrapper.MonitorAdditionalInfo),
                Converter = null,
                Getter = static obj => ((global::MonitorSwitcher.Core.Interop.CCDWrapper.MonitorAdditionalInfo)obj).monitorDevicePath,
                Setter = static (obj, value) => global::System.Runtime.CompilerServices.Unsafe.Unbox<global::MonitorSwitcher.Core.Interop.CCDWrapper.MonitorAdditionalInfo>(obj).monitorDevicePath = value,
                IgnoreCondition = default,
                HasJsonInclude = false,
                IsExtensionData = false,
                NumberHandling = default,
                PropertyName = "monitorDevicePath",
                JsonPropertyName = null,
                AttributeProviderFactory = static () => typeof(global::MonitorSwitcher.Core.Interop.CCDWrapper.MonitorAdditionalInfo).GetField("monitorDevicePath", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public)
            };

            properties[3] = JsonMetadataServices.CreatePropertyInfo(options, info3);

            var info4 = new JsonPropertyInfoValues<string>
            {
                IsProperty = false,
                IsPublic = true,
                IsVirtual = false,
                DeclaringType = typeof(global::MonitorSwitcher.Core.Interop.CCDWrapper.MonitorAdditionalInfo),
                Converter = null,
                Getter = static obj => ((global::MonitorSwitcher.Core.Interop.CCDWrapper.MonitorAdditionalInfo)obj).monitorFriendlyDevice,
                Setter = static (obj, value) => global::System.Runtime.CompilerServices.Unsafe.Unbox<global::MonitorSwitcher.Core.Interop.CCDWrapper.MonitorAdditionalInfo>(obj).monitorFriendlyDevice = value,
                IgnoreCondition = default,
                HasJsonInclude = false,
                IsExtensionData = false,
                NumberHandling = default,
                PropertyName = "monitorFriendlyDevice",
                JsonPropertyName = null,
                AttributeProviderFactory = static () => typeof(global::MonitorSwitcher.Core.Interop.CCDWrapper.MonitorAdditionalInfo).GetField("monitorFriendlyDevice", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public)
            };

            properties[4] = JsonMetadataServices.CreatePropertyInfo(options, info4);

            return properties;
        }

        private void MonitorAdditionalInfoSerializeHandler(Utf8JsonWriter writer, global::MonitorSwitcher.Core.Interop.CCDWrapper.MonitorAdditionalInfo value)
        {
            writer.WriteStartObject();

            writer.WriteNumber(PropName_manufactureId, value.manufactureId);
            writer.WriteNumber(PropName_productCodeId, value.productCodeId);
            writer.WriteBoolean(PropName_valid, value.valid);
            writer.WriteString(PropName_monitorDevicePath, value.monitorDevicePath);
            writer.WriteString(PropName_monitorFriendlyDevice, value.monitorFriendlyDevice);

            writer.WriteEndObject();
        }

        private JsonTypeInfo<global::MonitorSwitcher.Core.Interop.CCDWrapper.MonitorAdditionalInfo[]> Create_MonitorAdditionalInfoArray(JsonSerializerOptions options)
        {
            if (!TryGetTypeInfoForRuntimeCustomConverter<global::MonitorSwitcher.Core.Interop.CCDWrapper.MonitorAdditionalInfo[]>(options, out JsonTypeInfo<global::MonitorSwitcher.Core.Interop.CCDWrapper.MonitorAdditionalInfo[]> jsonTypeInfo))
            {
                var arrayInfo = new JsonCollectionInfoValues<global::MonitorSwitcher.Core.Interop.CCDWrapper.MonitorAdditionalInfo[]>
                {
                    ObjectCreator = null,
                    SerializeHandler = MonitorAdditionalInfoArraySerializeHandler
                };

                jsonTypeInfo = JsonMetadataServices.CreateArrayInfo(options, arrayInfo);
                jsonTypeInfo.NumberHandling = default;
            }

            jsonTypeInfo.OriginatingResolver = this;
            return jsonTypeInfo;
        }
        private void MonitorAdditionalInfoArraySerializeHandler(Utf8JsonWriter writer, global::MonitorSwitcher.Core.Interop.CCDWrapper.MonitorAdditionalInfo[]? value)
        {
            if (value == null)
            {
                writer.WriteNullValue();
                return;
            }

            writer.WriteStartArray();

            for (int i = 0; i < value.Length; i++)
            {
                MonitorAdditionalInfoSerializeHandler(writer, value[i]);
            }

            writer.WriteEndArray();
        }

        private JsonTypeInfo<global::MonitorSwitcher.Core.Interop.CCDWrapper.MonitorHdrInfo> Create_MonitorHdrInfo(JsonSerializerOptions options)
        {
            if (!TryGetTypeInfoForRuntimeCustomConverter<global::MonitorSwitcher.Core.Interop.CCDWrapper.MonitorHdrInfo>(options, out JsonTypeInfo<global::MonitorSwitcher.Core.Interop.CCDWrapper.MonitorHdrInfo> jsonTypeInfo))
            {
                var objectInfo = new JsonObjectInfoValues<global::MonitorSwitcher.Core.Interop.CCDWrapper.MonitorHdrInfo>
                {
                    ObjectCreator = () => default,
                    ObjectWithParameterizedConstructorCreator = null,
                    PropertyMetadataInitializer = _ => MonitorHdrInfoPropInit(options),
                    ConstructorParameterMetadataInitializer = null,
                    ConstructorAttributeProviderFactory = static () => typeof(global::MonitorSwitcher.Core.Interop.CCDWrapper.MonitorHdrInfo).GetConstructor(System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public, null, global::System.Array.Empty<global::System.Type>(), null),
                    SerializeHandler = MonitorHdrInfoSerializeHandler
                };

                jsonTypeInfo = JsonMetadataServices.CreateObjectInfo<global::MonitorSwitcher.Core.Interop.CCDWrapper.MonitorHdrInfo>(options, objectInfo);
                jsonTypeInfo.NumberHandling = default;
            }

            jsonTypeInfo.OriginatingResolver = this;
            return jsonTypeInfo;
        }
        private static JsonPropertyInfo[] MonitorHdrInfoPropInit(JsonSerializerOptions options)
        {
            var properties = new JsonPropertyInfo[3];

            var info0 = new JsonPropertyInfoValues<bool>
            {
                IsProperty = true,
                IsPublic = true,
                IsVirtual = false,
                DeclaringType = typeof(global::MonitorSwitcher.Core.Interop.CCDWrapper.MonitorHdrInfo),
                Converter = null,
                Getter = static obj => ((global::MonitorSwitcher.Core.Interop.CCDWrapper.MonitorHdrInfo)obj).valid,
                Setter = static (obj, value) => global::System.Runtime.CompilerServices.Unsafe.Unbox<global::MonitorSwitcher.Core.Interop.CCDWrapper.MonitorHdrInfo>(obj).valid = value,
                IgnoreCondition = default,
                HasJsonInclude = false,
                IsExtensionData = false,
                NumberHandling = default,
                PropertyName = "valid",
                JsonPropertyName = null,
                AttributeProviderFactory = static () => typeof(global::MonitorSwitcher.Core.Interop.CCDWrapper.MonitorHdrInfo).GetProperty("valid", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public, null, typeof(bool), global::System.Array.Empty<global::System.Type>(), null)
            };

            properties[0] = JsonMetadataServices.CreatePropertyInfo(options, info0);

            var info1 = new JsonPropertyInfoValues<bool>
            {
                IsProperty = true,
                IsPublic = true,
                IsVirtual = false,
                DeclaringType = typeof(global::MonitorSwitcher.Core.Interop.CCDWrapper.MonitorHdrInfo),
                Converter = null,
                Getter = static obj => ((global::MonitorSwitcher.Core.Interop.CCDWrapper.MonitorHdrInfo)obj).advancedColorSupported,
                Setter = static (obj, value) => global::System.Runtime.CompilerServices.Unsafe.Unbox<global::MonitorSwitcher.Core.Interop.CCDWrapper.MonitorHdrInfo>(obj).advancedColorSupported = value,
                IgnoreCondition = default,
                HasJsonInclude = false,
                IsExtensionData = false,
                NumberHandling = default,
                PropertyName = "advancedColorSupported",
                JsonPropertyName = null,
                AttributeProviderFactory = static () => typeof(global::MonitorSwitcher.Core.Interop.CCDWrapper.MonitorHdrInfo).GetProperty("advancedColorSupported", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public, null, typeof(bool), global::System.Array.Empty<global::System.Type>(), null)
            };

            properties[1] = JsonMetadataServices.CreatePropertyInfo(options, info1);

            var info2 = new JsonPropertyInfoValues<bool>
            {
                IsProperty = true,
                IsPublic = true,
                IsVirtual = false,
                DeclaringType = typeof(global::MonitorSwitcher.Core.Interop.CCDWrapper.MonitorHdrInfo),
                Converter = null,
                Getter = static obj => ((global::MonitorSwitcher.Core.Interop.CCDWrapper.MonitorHdrInfo)obj).advancedColorEnabled,
                Setter = static (obj, value) => global::System.Runtime.CompilerServices.Unsafe.Unbox<global::MonitorSwitcher.Core.Interop.CCDWrapper.MonitorHdrInfo>(obj).advancedColorEnabled = value,
                IgnoreCondition = default,
                HasJsonInclude = false,
                IsExtensionData = false,
                NumberHandling = default,
                PropertyName = "advancedColorEnabled",
                JsonPropertyName = null,
                AttributeProviderFactory = static () => typeof(global::MonitorSwitcher.Core.Interop.CCDWrapper.MonitorHdrInfo).GetProperty("advancedColorEnabled", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public, null, typeof(bool), global::System.Array.Empty<global::System.Type>(), null)
            };

            properties[2] = JsonMetadataServices.CreatePropertyInfo(options, info2);

            return properties;
        }

        private void MonitorHdrInfoSerializeHandler(Utf8JsonWriter writer, global::MonitorSwitcher.Core.Interop.CCDWrapper.MonitorHdrInfo value)
        {
            writer.WriteStartObject();

            writer.WriteBoolean(PropName_valid, value.valid);
            writer.WriteBoolean(PropName_advancedColorSupported, value.advancedColorSupported);
            writer.WriteBoolean(PropName_advancedColorEnabled, value.advancedColorEnabled);

            writer.WriteEndObject();
        }
    }
}
