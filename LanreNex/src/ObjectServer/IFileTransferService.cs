using System;
using System.Threading.Tasks;
using System.ServiceModel;

namespace LanreNex.ObjectServer
{
    [System.CodeDom.Compiler.GeneratedCode("System.ServiceModel", "4.0.0.0")]
    [ServiceContract(ConfigurationName = "ObjectServer.IFileTransferService")]
    public interface IFileTransferService
    {
        [OperationContract(Action = "http://tempuri.org/IFileTransferService/SaveFile", ReplyAction = "http://tempuri.org/IFileTransferService/SaveFileResponse")]
        SaveFileResponse SaveFile(RemoteFileInfo request);
        [OperationContract(Action = "http://tempuri.org/IFileTransferService/SaveFile", ReplyAction = "http://tempuri.org/IFileTransferService/SaveFileResponse")]
        Task<SaveFileResponse> SaveFileAsync(RemoteFileInfo request);

        [OperationContract(Action = "http://tempuri.org/IFileTransferService/ReadFile", ReplyAction = "http://tempuri.org/IFileTransferService/ReadFileResponse")]
        RemoteFileInfo ReadFile(FileInfoRequest request);
        [OperationContract(Action = "http://tempuri.org/IFileTransferService/ReadFile", ReplyAction = "http://tempuri.org/IFileTransferService/ReadFileResponse")]
        Task<RemoteFileInfo> ReadFileAsync(FileInfoRequest request);

        [OperationContract(Action = "http://tempuri.org/IFileTransferService/DeleteFile", ReplyAction = "http://tempuri.org/IFileTransferService/DeleteFileResponse")]
        DeleteRequest DeleteFile(FileInfoRequest request);
        [OperationContract(Action = "http://tempuri.org/IFileTransferService/DeleteFile", ReplyAction = "http://tempuri.org/IFileTransferService/DeleteFileResponse")]
        Task<DeleteRequest> DeleteFileAsync(FileInfoRequest request);

        [OperationContract(Action = "http://tempuri.org/IFileTransferService/CheckFileAccess", ReplyAction = "http://tempuri.org/IFileTransferService/CheckFileAccessResponse")]
        CheckRequest CheckFileAccess(FileInfoRequest request);
        [OperationContract(Action = "http://tempuri.org/IFileTransferService/CheckFileAccess", ReplyAction = "http://tempuri.org/IFileTransferService/CheckFileAccessResponse")]
        Task<CheckRequest> CheckFileAccessAsync(FileInfoRequest request);

        [OperationContract(Action = "http://tempuri.org/IFileTransferService/CheckConnection", ReplyAction = "http://tempuri.org/IFileTransferService/CheckConnectionResponse")]
        bool CheckConnection();
        [OperationContract(Action = "http://tempuri.org/IFileTransferService/CheckConnection", ReplyAction = "http://tempuri.org/IFileTransferService/CheckConnectionResponse")]
        Task<bool> CheckConnectionAsync();
    }
}
