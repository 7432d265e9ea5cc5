//Every object that ObjectPools hands out and takes back
public interface PoolObject {
	void CommissionObject();
	void CommissionObject_Editor();
	void DestroySelf();
}
