/// <summary>
/// iOSのストアを管理するクラスです
/// </summary>
public class IOSStoreManager : StoreManagerBase{
	
}
