/*
 * Defines the emotion presets that SetEmotion draws from. Each constructor sets the type and fills
 * candidate arrays of eyes and mouths. Original, Happy, Sad and Angry share the same five eyes and
 * differ only in mouth. The hit and die presets use other eyes with three possible mouths.
 */
using UnityEngine;

public class OriginalEmotion : Emotion
{
	public OriginalEmotion ()
	{
		emotion = EmotionType.Original;
		// SetEmotion picks an index across the whole Length, so each slot here has an equal chance
		// of 1 in 5.
		eyes = new EyesType[5];
		eyes [0] = EyesType.Big1;
		eyes [1] = EyesType.Big2;
		eyes [2] = EyesType.Big3;
		eyes [3] = EyesType.Original1;
        eyes [4] = EyesType.Original2;
		mouth = new MouthType[1];
		mouth [0] = MouthType.Original;
	}
}

public class HappyEmotion : Emotion
{
	public HappyEmotion ()
	{
		emotion = EmotionType.Happy;
		eyes = new EyesType[5];
		eyes [0] = EyesType.Big1;
		eyes [1] = EyesType.Big2;
		eyes [2] = EyesType.Big3;
		eyes [3] = EyesType.Original1;
        eyes [4] = EyesType.Original2;
		mouth = new MouthType[1];
		mouth [0] = MouthType.Happy;
	}
}

public class SadEmotion : Emotion
{
	public SadEmotion ()
	{
		emotion = EmotionType.Sad;
		eyes = new EyesType[5];
		eyes [0] = EyesType.Big1;
		eyes [1] = EyesType.Big2;
		eyes [2] = EyesType.Big3;
		eyes [3] = EyesType.Original1;
        eyes [4] = EyesType.Original2;
		mouth = new MouthType[1];
		mouth [0] = MouthType.Sad;
	}
}

public class AngryEmotion : Emotion
{
	public AngryEmotion ()
	{
		emotion = EmotionType.Angry;
		eyes = new EyesType[5];
		eyes [0] = EyesType.Big1;
		eyes [1] = EyesType.Big2;
		eyes [2] = EyesType.Big3;
		eyes [3] = EyesType.Original1;
        eyes [4] = EyesType.Original2;
		mouth = new MouthType[1];
		mouth [0] = MouthType.Angry;
	}
}

/// <summary>
/// With two eyes and three mouths there are six combinations, each drawn with a chance of 1 in 6.
/// </summary>
public class Hit1Emotion : Emotion
{
	public Hit1Emotion ()
	{
		emotion = EmotionType.Hit1;		
		eyes = new EyesType[2];
		eyes [0] = EyesType.Die1;
		eyes [1] = EyesType.Die4;
		mouth = new MouthType[3];
		mouth [0] = MouthType.Angry;
		mouth [1] = MouthType.Sad;
		mouth [2] = MouthType.Original;
	}
}

public class Hit2Emotion : Emotion
{
	public Hit2Emotion ()
	{
		emotion = EmotionType.Hit2;
		// With a single entry, the eyes are Hit2 every time and only the mouth varies.
		eyes = new EyesType[1];
		eyes [0] = EyesType.Hit2;	
		mouth = new MouthType[3];
		mouth [0] = MouthType.Angry;
		mouth [1] = MouthType.Sad;
		mouth [2] = MouthType.Original;
	}
}

/// <summary>
/// There are four die eyes and three mouths, which gives twelve possible faces.
/// </summary>
public class DieEmotion : Emotion
{
	public DieEmotion ()
	{
		emotion = EmotionType.Die;
		eyes = new EyesType[4];
		eyes [0] = EyesType.Die1;
		eyes [1] = EyesType.Die2;
		eyes [2] = EyesType.Die3;
		eyes [3] = EyesType.Die4;
		mouth = new MouthType[3];
		mouth [0] = MouthType.Angry;
		mouth [1] = MouthType.Sad;
		mouth [2] = MouthType.Original;
	}
}

public class CloseEyesEmotion : Emotion
{
	/// <summary>
	/// mouth is never assigned here, so SetEmotion skips the mouth and the current mouth sprite
	/// stays.
	/// </summary>
	public CloseEyesEmotion ()
	{
		emotion = EmotionType.CloseEyes;
		eyes = new EyesType[2];
		eyes [0] = EyesType.Closed;
	}
}
