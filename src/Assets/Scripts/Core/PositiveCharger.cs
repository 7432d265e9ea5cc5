//A charger that carries positive charge: it fills charge nodes that need a positive charge
public class PositiveCharger : Charger
{
	protected override int GetChargeSign()
	{
		return 1;
	}
	
	public void InitializePositiveCharger( Node initialNode, Node initialTargetNode )
	{
		InitializeCharger( initialNode, initialTargetNode );
	}
}
