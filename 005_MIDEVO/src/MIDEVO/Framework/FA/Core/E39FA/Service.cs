/*
 * Defines the string names of the object services, grouped as generic, system, multiple-access and
 * action services, and lists all of them through Names.
 */
using System.Collections.Generic;

namespace MIDEVO.Framework.FA.Core.E39FA
{
    public class SERVICE
    {
         //  Generic - GetAttr, SetAttr, Create
        public const string GetAttr = "GetAttr";
        public const string SetAttr = "SetAttr";
        public const string Create = "Create";
        //  FA System service - GetAttrName, (GetType), GetServiceNames, GetServiceParameters
        public const string GetAttrName = "GetAttrName";
        public const string GetServiceNames = "GetServiceNames";
        public const string GetServiceParameters = "GetServiceParameters";
        //  FA Multiple Access utility service - (non-multicalss) Attach,AttachSetAttr, AttachSupervisedObject
        //                                       - Detach, DetachSupervisedObject
        //                                       - Reattach
        public const string Attach = "Attach";
        public const string AttachSetAttr = "AttachSetAttr";
        public const string AttachSupervisedObject = "AttachSupervisedObject";
        public const string Detach = "Detach";
        public const string DetachSupervisedObject = "DetachSupervisedObject";
        public const string Reattach = "Reattach";
        //  FA Function Execution Utility Services - ObjectAction
        public const string ObjectAction = "ObjectAction";
        public const string ObjectActionCompletion = "ObjectActionCompletion";


        /// <summary>
        /// Listed in Names between GetAttrName and GetServiceNames, alongside the system services.
        /// </summary>
        public const string GetType = "GetType";

        /// <summary>
        /// Builds a new list of all fifteen names on each call, so callers may change it freely;
        /// being virtual, a subclass can return a different list.
        /// </summary>
        public virtual List<string> Names
        {
            get {
                return new List<string> { GetAttr, SetAttr, Create, GetAttrName, GetType, GetServiceNames,GetServiceParameters,
                Attach,AttachSetAttr,AttachSupervisedObject,Detach,DetachSupervisedObject,Reattach,ObjectAction, ObjectActionCompletion                
                };
                    }
        }

    }
}
