/*
 * Attaches editor metadata to a field so an Inspector can list it as a game parameter: the
 * platform it belongs to, the component group that shows it, its label, the configuration key it
 * maps to, an optional tip and whether it drives an on/off switch. Every value is read-only and
 * fixed by the constructor.
 */
using System;
namespace FenvaDex.Union {
    [AttributeUsage(System.AttributeTargets.Field)]
    public class InspectorGameParamsAttribute : Attribute {

        /// <summary>
        /// 平台游戏参数类型
        /// </summary>
        public readonly LGEditorPlatformType PlatformType;

        /// <summary>
        /// Inspector面板上显示的组件分组
        /// </summary>
        public readonly LGEditorComponentType ComponentType;

        /// <summary>
        /// Inspector面板上显示的属性标签
        /// </summary>
        public readonly string InspectorPropertyLabel;

        /// <summary>
        /// 参数对应的游戏配置key
        /// </summary>
        public readonly string TargetPlatformParameterKey;

        /// <summary>
        /// 参数提示
        /// </summary>
        public readonly string Tip;

        /// <summary>
        /// 用于显示是否启用切换按钮
        /// </summary>
        public readonly bool IsControllerSwitch;

        /// <summary>
        /// Only platform, group and label are required; when omitted, the key is an empty string,
        /// the switch flag false and the tip null.
        /// </summary>
        public InspectorGameParamsAttribute(LGEditorPlatformType platformType , LGEditorComponentType componentType , string inspectorPropertyLabel , string targetPlatformParameterKey = "" , bool isControllerSwitch = false , string tip = null) {
            PlatformType = platformType;
            ComponentType = componentType;
            InspectorPropertyLabel = inspectorPropertyLabel;
            TargetPlatformParameterKey = targetPlatformParameterKey;
            IsControllerSwitch = isControllerSwitch;
            Tip = tip;
        }
    }
}
