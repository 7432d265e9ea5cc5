//The rotation direction of a node, by which a charger or predator turns on to its next connection
public enum ClockDirection {
	Clockwise,
	CounterClockwise
}
