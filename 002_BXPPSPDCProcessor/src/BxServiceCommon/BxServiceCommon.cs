using System;

namespace BxServiceCommon
{
    /// <summary>What the service broker knows of a request: the company it is for.</summary>
    public interface IActionTaskInfoAccess
    {
        string Company { get; }
    }

    /// <summary>An action that may run up to maxDuration seconds before the broker gives up on it.</summary>
    [AttributeUsage(AttributeTargets.Method)]
    public class BXLongActionAttribute : Attribute
    {
        public BXLongActionAttribute(int maxDuration)
        {
            MaxDuration = maxDuration;
        }

        public int MaxDuration { get; private set; }
    }

    /// <summary>An action that writes to the company database.</summary>
    [AttributeUsage(AttributeTargets.Method)]
    public class BXReadWriteActionAttribute : Attribute
    {
    }
}
