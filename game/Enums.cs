// The game's enums, with the members the scripts use.
public enum SoundEffect { Quake, Worm, LavaSprouts, Trick, Item, SpecialItem, Money, Error, Clothes, ChestOpen, ChestClose, Fail, Reward, Impact }
/// <summary>
/// Saved moves straight on to Playing in ChangeGameState; Teleport goes through Teleporting and
/// Teleported to Playing.
/// </summary>
public enum GameState { Idle, Playing, Death, Saved, Over, Teleporting, Teleported }
public enum DeathType { Normal, Monster, Bridge }
/// <summary>
/// Reward.Action picks one of these for each reward entry.
/// </summary>
public enum ActionType { ChangeGears, ChangeStars, ChangeKeys, ChangeScore, Teleport, Magnet, Shield, GearDoubler, MeterDoubler }
public enum ZoneType { Jungle, Desert, Ice, Japan }
public enum TriggerAction { Normal, Animate, Deactivate }
public enum TriggerOn { OnLoaded, Enter, Exit, Touch }
public enum ItemEffect { None, Rotate, Scale }
public enum ItemRarity { Common }
public enum GameDifficulty { Easy }
public enum ButtonType { Roll }
public enum NotificationType { Shop }
