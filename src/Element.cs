using UnityEngine;

// Перечисление типов стихий
public class Elements {
	// типы стихии
	public enum ElementsType {
		WATER,
		FIRE,
		EARTH,
		MAGNET,
		WAVE		
	}
}	// конец перечисления

//тип эмоций
public class EmotionsList
{
	public enum type {
		HAPPY,
		SAD,
		ANGRY,
		ORIGINAL,
		DIE,
		BLUE_EYE,
		BLUE_EYES
	}
}
