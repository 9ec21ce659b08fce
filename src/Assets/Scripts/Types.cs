// Movements and players
public enum Movement { UP, DOWN, LEFT, RIGHT }
/// <summary>
/// CPU is 0, the default value of a PlayerNumber field.
/// </summary>
public enum PlayerNumber { CPU, PLAYER1, PLAYER2, PLAYER3, PLAYER4 } 
