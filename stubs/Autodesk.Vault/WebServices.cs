// Stand-in for the Vault SDK's web-service data types (Autodesk.Connectivity.WebServices): the
// entities the Vault server hands over, with the members the callers use.
using System;

namespace Autodesk.Connectivity.WebServices
{
    public class File
    {
        public long Id { get; set; }
        public long MasterId { get; set; }
        public string Name { get; set; }
        public long FolderId { get; set; }
        public int VerNum { get; set; }
        public long FileSize { get; set; }
        public int Cksum { get; set; }
        public bool CheckedOut { get; set; }
        public bool Hidden { get; set; }
        public FileClassification FileClass { get; set; }
        public FileLfCyc FileLfCyc { get; set; }
    }

    public class FileLfCyc
    {
        public long LfCycDefId { get; set; }
        public string LfCycStateName { get; set; }
        public bool Consume { get; set; }
    }

    public class Folder
    {
        public long Id { get; set; }
        public string Name { get; set; }
        public string FullName { get; set; }
        public string FullUncName { get; set; }
        public long CreateUserId { get; set; }
        public DateTime CreateDate { get; set; }
        public long ParId { get; set; }
        public int NumClds { get; set; }
        public EntityLfCyc LfCyc { get; set; }
    }

    public class EntityLfCyc
    {
        public long LfCycDefId { get; set; }
        public long LfCycStateId { get; set; }
    }

    public class FileArray { public File[] Files { get; set; } }
    public class FolderArray { public Folder[] Folders { get; set; } }
    public class Lnk { public long ParentId { get; set; } }

    public class LfCycDef
    {
        public long Id { get; set; }
        public string Name { get; set; }
        public string DispName { get; set; }
        public LfCycState[] StateArray { get; set; }
        public LfCycTrans[] TransArray { get; set; }
    }

    public class LfCycState
    {
        public long Id { get; set; }
        public string DispName { get; set; }
        public bool IsDflt { get; set; }
        public bool ObsoleteState { get; set; }
        public bool ReleasedState { get; set; }
    }

    public class LfCycTrans
    {
        public long Id { get; set; }
        public long FromId { get; set; }
        public long ToId { get; set; }
    }

    public class CustEnt
    {
        public long Id { get; set; }
        public string Name { get; set; }
        public long CustEntDefId { get; set; }
        public CatInfo Cat { get; set; }
        public EntityLfCyc LfCyc { get; set; }
    }

    public class CatInfo { public long CatId { get; set; } }

    public class SrchCond
    {
        public PropertySearchType PropTyp { get; set; }
        public long PropDefId { get; set; }
        public long SrchOper { get; set; }
        public SearchRuleType SrchRule { get; set; }
        public string SrchTxt { get; set; }
    }

    public class SrchSort
    {
        public long PropDefId { get; set; }
        public bool SortAsc { get; set; }
    }

    public class SrchStatus { public int TotalHits { get; set; } }

    public class PropDef
    {
        public long Id { get; set; }
        public string DispName { get; set; }
        public string SysName { get; set; }
        public object DfltVal { get; set; }
        public DataType Typ { get; set; }
    }

    public class PropDefInfo
    {
        public PropDef PropDef { get; set; }
        public object[] ListValArray { get; set; }
        public PropConstr[] PropConstrArray { get; set; }
    }

    public class PropConstr
    {
        public PropConstrTyp PropConstrTyp { get; set; }
        public string Val { get; set; }
    }

    public class PropInst
    {
        public long EntityId { get; set; }
        public long PropDefId { get; set; }
        public object Val { get; set; }
        public DataType ValTyp { get; set; }
    }

    public class PropInstParam
    {
        public long PropDefId { get; set; }
        public object Val { get; set; }
    }

    public class PropInstParamArray { public PropInstParam[] Items { get; set; } }
    public class CatCfg { public BhvCfg[] BhvCfgArray { get; set; } }

    public class BhvCfg
    {
        public string Name { get; set; }
        public Bhv[] BhvArray { get; set; }
    }

    public class Bhv
    {
        public long Id { get; set; }
        public string Name { get; set; }
    }

    public class Group
    {
        public long Id { get; set; }
        public string Name { get; set; }
    }

    public class ByteArray { public byte[] Bytes { get; set; } }

    public class FileAssocLite
    {
        public long ParFileId { get; set; }
        public long CldFileId { get; set; }
        public string ExpectedVaultPath { get; set; }
        public string RefId { get; set; }
        public string Source { get; set; }
        public AssociationType Typ { get; set; }
    }

    public class FileAssocParam
    {
        public long CldFileId { get; set; }
        public string ExpectedVaultPath { get; set; }
        public string RefId { get; set; }
        public string Source { get; set; }
        public AssociationType Typ { get; set; }
    }

    public class BOM { }
    public class PropWriteRequests { }
    public class PropWriteResults { }

    public enum FileClassification { }
    public enum AssociationType { }
    public enum DataType { Bool, DateTime, Numeric, String }
    public enum PropertySearchType { SingleProperty }
    public enum SearchRuleType { Must }
    public enum PropConstrTyp { EnforceListOfValues }
    public enum CheckoutFileOptions { Master }
    public enum FileAssocAlg { Actual }
    public enum FileAssociationTypeEnum { All }
    public enum FileHistoryTypeOptions { GetLatestOnly }
}
