//Every object that ObjectPools hands out and takes back
public interface PoolObject {
	void CommissionObject();
	void CommissionObject_Editor();
	void DecommissionObject();
	void HighlightObject_Editor();
	void DehighlightObject_Editor();
	void DestroySelf();
}
