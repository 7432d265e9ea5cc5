//A charger that carries negative charge: it fills charge nodes that need a negative charge
public class NegativeCharger : Charger
{
	protected override int GetChargeSign()
	{
		return -1;
	}
	
	public void InitializeNegativeCharger( Node initialNode, Node initialTargetNode )
	{
		InitializeCharger( initialNode, initialTargetNode );
	}
}
