// Stand-in for the L# (CLRSharp) hot-fix interpreter: CLRSharp_Environment, the types the interpreter knows (written from its callers in src/; it interprets no module, so it knows no hot-fix type).
using System;
using System.Collections.Generic;
using System.IO;

namespace CLRSharp
{
    public class CLRSharp_Environment
    {
        public ICLRSharp_Logger logger;
        readonly Dictionary<string, ICLRType> types = new Dictionary<string, ICLRType>();

        public CLRSharp_Environment(ICLRSharp_Logger logger)
        {
            this.logger = logger;
        }

        /// <summary>The stand-in runs no interpreter: the module's types stay unknown, so no hot fix replaces the built-in code.</summary>
        public void LoadModule(Stream dllStream, Stream pdbStream, object symbolReaderProvider)
        {
            logger.Log_Warning("L# stand-in: a hot-fix module (" + dllStream.Length + " bytes) is not interpreted");
        }

        public ICLRType GetType(string fullname)
        {
            ICLRType type;
            return types.TryGetValue(fullname, out type) ? type : null;
        }

        public ICLRType GetType(Type systemType)
        {
            ICLRType type = GetType(systemType.FullName);
            if (type == null)
            {
                type = new SystemType(systemType);
                RegType(type);
            }
            return type;
        }

        public void RegType(ICLRType type)
        {
            types[type.Name] = type;
        }

        public void RegCrossBind(ICrossBind bind)
        {
        }

        /// <summary>A native type as the interpreter sees it.</summary>
        public class SystemType : ICLRType
        {
            public readonly Type TypeForSystem;

            public SystemType(Type type)
            {
                TypeForSystem = type;
            }

            public string Name
            {
                get { return TypeForSystem.FullName; }
            }

            /// <summary>Native methods are called directly by the game, never through the interpreter.</summary>
            public IMethod GetMethod(string funcname, MethodParamList types)
            {
                return null;
            }
        }
    }
}
