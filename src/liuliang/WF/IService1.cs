namespace liuliang.WF {
    using System.Runtime.Serialization;
    using System;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="AimVerion", Namespace="http://schemas.datacontract.org/2004/07/Aim.Models")]
    public enum AimVerion : int {
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Base = 0,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        NoActive = 9,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Profession = 2,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Standard = 1,
    }
    
    [System.Runtime.Serialization.DataContractAttribute(Name="UploadType", Namespace="http://schemas.datacontract.org/2004/07/Aim.AppSec")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    public enum UploadType : int {
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        AllFromMobile = 9,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        AllFromPc = 8,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        AllHome = 12,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        AllTopMobile = 11,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        AllTopPc = 10,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        AllZx = 13,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        ApiOrder = 20,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Campain = 17,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        CartCollect = 14,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        const_16 = 16,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        DaySellInfo = 22,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        DaySellInfoMobile = 23,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Dds = 25,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        FactOrder = 18,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        FactOrderUpdate = 19,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        ItemFrom = 3,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        ItemInfo = 0,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        ItemInfoAdd = 1,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        ItemInfoMobile = 4,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        ItemQuery = 2,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        LiuLiangFromDetail = 30,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        LiuLiangFromMobile = 29,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        LiuLiangFromPc = 28,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        LzDay = 5,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        LzDayMobile = 6,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        MoFang = 26,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        MoFangLostOther = 27,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        SellInfo = 7,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        SimbaFull = 24,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        SimbaToday = 15,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Sycm = 31,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        SycmAll = 33,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        SycmAllMobile = 34,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        SycmMobile = 32,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        TaobaoAllKe = 21,
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(ConfigurationName="WF.IService1")]
    public interface IService1 {
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IService1/AfterGet", ReplyAction="http://tempuri.org/IService1/AfterGetResponse")]
        string AfterGet(int shopID);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IService1/GetHasRightSoft", ReplyAction="http://tempuri.org/IService1/GetHasRightSoftResponse")]
        int[] GetHasRightSoft(string userId);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IService1/GetItems", ReplyAction="http://tempuri.org/IService1/GetItemsResponse")]
        long[] GetItems(int shop);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IService1/GetLast", ReplyAction="http://tempuri.org/IService1/GetLastResponse")]
        LastRet GetLast(int shop, long[] items);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IService1/GetShops", ReplyAction="http://tempuri.org/IService1/GetShopsResponse")]
        publicIdNameModel[] GetShops(string userID);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IService1/GetSoftList", ReplyAction="http://tempuri.org/IService1/GetSoftListResponse")]
        SoftManger[] GetSoftList();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IService1/getSrc", ReplyAction="http://tempuri.org/IService1/getSrcResponse")]
        publicIdNameModel[] getSrc();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IService1/HasRight", ReplyAction="http://tempuri.org/IService1/HasRightResponse")]
        bool HasRight(string userId, int softId);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IService1/PublicGetLast", ReplyAction="http://tempuri.org/IService1/PublicGetLastResponse")]
        System.DateTime PublicGetLast(UploadType type, int shopID, string p);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IService1/UpdateSoftDown", ReplyAction="http://tempuri.org/IService1/UpdateSoftDownResponse")]
        void UpdateSoftDown(int id, string userId, int softType, int mode);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IService1/UserLogin", ReplyAction="http://tempuri.org/IService1/UserLoginResponse")]
        UserWcfRet UserLogin(string UserName, string password);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IService1/UserReg", ReplyAction="http://tempuri.org/IService1/UserRegResponse")]
        string UserReg(RegisterViewModel model);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IService1/UserSelect", ReplyAction="http://tempuri.org/IService1/UserSelectResponse")]
        UserWcfRet UserSelect(string userName);
    }
}
