namespace liuliang.WF {
    using System;
    
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public class Service1Client : System.ServiceModel.ClientBase<IService1>, IService1 {
        
        public Service1Client() {
        }
        
        public Service1Client(string endpointConfigurationName) : 
                base(endpointConfigurationName) {
        }
        
        public Service1Client(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public Service1Client(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public Service1Client(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }
        
        public string AfterGet(int shopID) {
            return base.Channel.AfterGet(shopID);
        }
        
        public int[] GetHasRightSoft(string userId) {
            return base.Channel.GetHasRightSoft(userId);
        }
        
        public long[] GetItems(int shop) {
            return base.Channel.GetItems(shop);
        }
        
        public LastRet GetLast(int shop, long[] items) {
            return base.Channel.GetLast(shop, items);
        }
        
        public publicIdNameModel[] GetShops(string userID) {
            return base.Channel.GetShops(userID);
        }
        
        public SoftManger[] GetSoftList() {
            return base.Channel.GetSoftList();
        }
        
        public publicIdNameModel[] getSrc() {
            return base.Channel.getSrc();
        }
        
        public bool HasRight(string userId, int softId) {
            return base.Channel.HasRight(userId, softId);
        }
        
        public System.DateTime PublicGetLast(UploadType type, int shopID, string p) {
            return base.Channel.PublicGetLast(type, shopID, p);
        }
        
        public void UpdateSoftDown(int id, string userId, int softType, int mode) {
            base.Channel.UpdateSoftDown(id, userId, softType, mode);
        }
        
        public UserWcfRet UserLogin(string UserName, string password) {
            return base.Channel.UserLogin(UserName, password);
        }
        
        public string UserReg(RegisterViewModel model) {
            return base.Channel.UserReg(model);
        }
        
        public UserWcfRet UserSelect(string userName) {
            return base.Channel.UserSelect(userName);
        }
    }
}
