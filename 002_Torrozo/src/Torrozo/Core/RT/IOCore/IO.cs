using System;
using System.Linq;
using System.Xml;
using MIDEVO.Framework.Common.Twincat;
using MIDEVO.Framework.RT.Core.IoProviders;
using Torrozo.Core.RT.Log;

namespace Torrozo.Core.RT.IOCore
{
    /// <summary>
    /// The IO table: every module's DI, DO, AI and AO of the IO map, by full name (module.name),
    /// e.g. IO.DI["PM1.diShutterOpen"]. Inputs take their values from the PLC's change notifications,
    /// outputs are written to their PLC symbols, both through the module's TwincatAdoManager.
    /// </summary>
    public static class IO
    {
        public static IoTable<DIAccessor> DI { get; } = new IoTable<DIAccessor>();

        public static IoTable<DOAccessor> DO { get; } = new IoTable<DOAccessor>();

        public static IoTable<AIAccessor> AI { get; } = new IoTable<AIAccessor>();

        public static IoTable<AOAccessor> AO { get; } = new IoTable<AOAccessor>();

        /// <summary>
        /// Loads an IO map: &lt;IoMap&gt; holding &lt;Module name="PM1"&gt; elements of
        /// &lt;DI|DO|AI|AO name="diX" symbol="MAIN.PM1.IO.diX"/&gt;; an AI or AO with type="float" is a
        /// REAL, else an INT. Call it once the module's TwincatAdoManager is registered and before it
        /// starts, which is when its inputs and outputs are subscribed.
        /// </summary>
        public static void Initialize(string file)
        {
            var doc = new XmlDocument();
            doc.Load(file);
            foreach (XmlElement module in doc.DocumentElement.ChildNodes.OfType<XmlElement>())
            {
                var block = new IoBlockItem { Module = module.GetAttribute("name") };
                var ado = TwincatAdoObjectManager.Instance.GetModuleAdoManager(block.Module);
                if (ado == null)
                    LOG.Write($"IO of {block.Module}: the module has no PLC link");
                foreach (XmlElement node in module.ChildNodes.OfType<XmlElement>())
                {
                    var type = (IoType)Enum.Parse(typeof(IoType), node.Name);
                    var variable = new IoVariable(type)
                    {
                        Name = node.GetAttribute("symbol"),
                        Length = type == IoType.DI || type == IoType.DO ? 1 : node.GetAttribute("type") == "float" ? 4 : 2,
                        Block = block,
                    };
                    string name = block.Module + "." + node.GetAttribute("name");
                    switch (type)
                    {
                        case IoType.DI:
                            var di = new DIAccessor(name, variable);
                            DI.Add(name, di);
                            ado?.Subscribe(variable.Name, variable.Length, (n, v) => di.Update(v));
                            break;
                        case IoType.AI:
                            var ai = new AIAccessor(name, variable);
                            AI.Add(name, ai);
                            ado?.Subscribe(variable.Name, variable.Length, (n, v) => ai.Update(v));
                            break;
                        case IoType.DO:
                            DO.Add(name, new DOAccessor(name, variable));
                            ado?.SubscribeOutput(variable.Name);
                            break;
                        case IoType.AO:
                            AO.Add(name, new AOAccessor(name, variable));
                            ado?.SubscribeOutput(variable.Name);
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// Writes an output's value to its PLC symbol; false with the reason when the PLC did not take it.
        /// </summary>
        internal static bool Write(string name, IoVariable variable, object value, out string reason)
        {
            reason = string.Empty;
            var ado = TwincatAdoObjectManager.Instance.GetModuleAdoManager(variable.Block.Module);
            if (ado == null)
            {
                reason = $"{name} not written: {variable.Block.Module} has no PLC link";
                return false;
            }
            var (isSuccess, errorCode) = ado.WriteValue(variable.Name, value);
            if (!isSuccess)
            {
                reason = errorCode == 1
                    ? $"{name} not written: the PLC refused {variable.Name}"
                    : $"{name} not written: the PLC of {variable.Block.Module} is not connected or has no {variable.Name}";
            }
            return isSuccess;
        }
    }
}
