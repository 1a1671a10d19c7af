using System;

namespace Jalrinix.DeviceManagement.DeviceMainteabces;

/// <summary>
/// 保养工单的分布式事件传输对象（实体事件映射用）
/// </summary>
[Serializable]
public class DeviceMainteabceWorkOrderEto
{
}
