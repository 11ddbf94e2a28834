using System.Reflection;
using DevToDev;

/// <summary>
/// Sends the game's event classes to the DevToDev SDK: the class's AnalyticsEventName, each
/// AnalyticsParameterName field as a parameter (a bool as 1 or 0, an int array as "1,2").
/// </summary>
public class DevToDevSystem : MonoSingleton<DevToDevSystem>
{
    public void Custom(object eventData)
    {
        CustomEventParams eventParams = new CustomEventParams();
        foreach (FieldInfo field in eventData.GetType().GetFields())
        {
            AnalyticsParameterNameAttribute parameter = field.GetCustomAttribute<AnalyticsParameterNameAttribute>();
            if (parameter == null)
            {
                continue;
            }
            object value = field.GetValue(eventData);
            if (value is int || value is bool)
            {
                eventParams.AddParam(parameter.Name, value is bool ? ((bool)value ? 1 : 0) : (int)value);
            }
            else
            {
                eventParams.AddParam(parameter.Name, value is int[] ? string.Join(",", (int[])value) : (string)value);
            }
        }
        Analytics.CustomEvent(eventData.GetType().GetCustomAttribute<AnalyticsEventNameAttribute>().Name, eventParams);
    }
}
