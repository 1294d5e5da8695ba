/*
 * Holds script definitions and their versions as serializable objects: a root object lists
 * definitions, each definition lists its versions, and each version links back to its definition
 * through a key and a reference. The enums give the type, status, export state and lock state of
 * scripts, and the nullable enum properties let a state be absent.
 */
using System;
using System.Collections.Generic;
using ObleNo.Interface;

namespace ObleNo.DTO.Scripts
{
    [Serializable]
    public class LeegooScriptDto : IDto
    {
        public LeegooScriptDto()
        {
        }
        public List<LeegooScriptDefinition> LeegooScriptDefinitions { get; set; }
    }

    [Serializable]
    public class LeegooScriptDefinition
    {
        public DateTime? CHG_DATE { get; set; }

        public Guid? CHG_USER { get; set; }

        public string DESCRIPTION { get; set; }

        public CustomScriptExportStatus? EXPORTSTATUS { get; set; }

        public string LFDNR { get; set; }

        public CustomScriptLockedStatus? LOCKED { get; set; }

        public string NAME { get; set; }

        public DateTime? REC_DATE { get; set; }

        public Guid? REC_USER { get; set; }

        /// <summary>
        /// Non-nullable key of the definition; each version repeats it in its own SYS_SCRIPTSKP_ID.
        /// </summary>
        public Guid SYS_SCRIPTSKP_ID { get; set; }

        public List<LeegooScriptVersions> SYS_SCRIPTSVERSIONS { get; set; }

        public ScriptType? TYPE { get; set; }
    }

    [Serializable]
    public class LeegooScriptVersions
    {
        public DateTime? CHG_DATE { get; set; }

        public Guid? CHG_USER { get; set; }

        public Guid? EXPORTESPID { get; set; }

        public DateTime? REC_DATE { get; set; }

        public Guid? REC_USER { get; set; }

        public string RELEASECOMMENT { get; set; }

        public string SCRIPT { get; set; }

        public CustomScriptStatus? STATUS { get; set; }

        public Guid SYS_SCRIPTSKP_ID { get; set; }

        public Guid SYS_SCRIPTSVERSIONS_ID { get; set; }

        public int VERSION { get; set; }

        /// <summary>
        /// Refers back to the owning definition, which also lists this version, so the two objects
        /// reference each other.
        /// </summary>
        public virtual LeegooScriptDefinition LeegooScriptDefinition { get; set; }
    }

    /// <summary>
    /// Numeric values are explicit, so stored numbers keep their meaning if members are reordered.
    /// </summary>
    public enum ScriptType
    {
        Unknown = 0,
        Configurator = 1,
        Element = 2,
        ProgramEvent = 3,
        UserScript = 4,
        Snippet = 5
    };

    public enum CustomScriptStatus
    {
        None = 0,
        Editing = 1,
        Release = 2,
        History = 3
    }

    public enum CustomScriptExportStatus
    {
        None = 0,
        ExportedToUser = 1,
        ExportedToZensania = 2
    }

    public enum CustomScriptLockedStatus
    {
        None = 0,
        Locked = 1
    }
}
