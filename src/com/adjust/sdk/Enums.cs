/*
 * Defines the Adjust log levels, the sandbox and production environments, and tags for binary JSON
 * values.
 */
using System;
using UnityEngine;

namespace com.adjust.sdk {
    public enum AdjustLogLevel {
        /// <summary>
        /// Numbering starts at 1, so Debug is 2 and Suppress is 7.
        /// </summary>
        Verbose = 1,
        Debug,
        Info,
        Warn,
        Error,
        Assert,
        Suppress
    }

    public enum AdjustEnvironment {
        Sandbox,
        Production
    }

    public enum JSONBinaryTag
    {
        /// <summary>
        /// Also starts at 1, which puts FloatValue at 7.
        /// </summary>
        Array = 1,
        Class,
        Value,
        IntValue,
        DoubleValue,
        BoolValue,
        FloatValue,
    }
    
}
