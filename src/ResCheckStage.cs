/// <summary>
/// 资源检测阶段，HKResCheckManager.PushState 按检测进度依次推送
/// </summary>
public enum ResCheckStage
{
    VersionValidate,        //版本验证
    ModelValidate,          //机型/用户验证
    Ready,                  //准备更新，检测网络
    VersionFileCompare,     //版本文件对比
    DownloadingUpdateFile,  //下载更新文件
    DownloadDone,           //下载完成
    eDecompress,            //解压中
    DesCompressAsset,       //解压资源
    ResRebuildFinish,       //资源重新构建完成
}
