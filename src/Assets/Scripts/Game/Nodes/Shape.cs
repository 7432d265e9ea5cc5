//The shape of a node or charger; a charger may only enter nodes of its own shape (Neutral: polymorph nodes)
public enum Shape {
	Circle,
	Square,
	Neutral
}
