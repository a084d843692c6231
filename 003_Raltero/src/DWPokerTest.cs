/*
 * Builds a text report that exercises the poker classes by hand. TestEvaluateHand feeds fixed
 * five-card hands into a deckless DWHand and lists each hand's message, multiplier and highlighted
 * cards. TestGetHandFromDeck deals and redraws with the third card held. TestDoubleGame plays
 * repeated double rounds through an injected DWPoker and logs the balance before and after each
 * round. Zenject injection must run Init before TestDoubleGame, because Init creates the poker
 * instance.
 */
using Zenject;

public class DWPokerTest {

    private IInstantiator _instantiator;
    
    DWPoker poker;
   
    [Inject]
    public void Init(IInstantiator instantiator) {
        _instantiator = instantiator;
        poker = _instantiator.Instantiate<DWPoker>();    
    }

	/// <summary>
	/// Built with the parameterless constructor, so it holds no deck and no cards until SetCards
	/// supplies an array.
	/// </summary>
	private DWHand hand = new DWHand();
	
	/// <summary>
	/// Each row is one hand of (rank, suit) cards, with the ace as 14. Among the unlabelled rows,
	/// the first is an all-hearts flush, the next-to-last is a pair of threes among 2-3-4-5, and
	/// the last has no pair, straight or flush.
	/// </summary>
	private DWCard[][] testHands = new DWCard[][]{
		new DWCard[] {new DWCard(2,'h'), new DWCard(4,'h'), new DWCard(8,'h'), new DWCard(9,'h'), new DWCard(13,'h')},
		new DWCard[] {new DWCard(11,'h'), new DWCard(10,'h'), new DWCard(12,'h'), new DWCard(13,'h'), new DWCard(14,'h')}, //ROYAL FLUSH
		new DWCard[] {new DWCard(2,'h'), new DWCard(4,'h'), new DWCard(3,'h'), new DWCard(5,'h'), new DWCard(6,'h')}, //STRAIGHT FLUSH
		new DWCard[] {new DWCard(2,'h'), new DWCard(4,'s'), new DWCard(3,'h'), new DWCard(5,'d'), new DWCard(6,'h')}, //STRAIGHT
		new DWCard[] {new DWCard(2,'h'), new DWCard(4,'s'), new DWCard(3,'h'), new DWCard(5,'d'), new DWCard(14,'h')}, //STRAIGHT
		new DWCard[] {new DWCard(4,'d'), new DWCard(4,'h'), new DWCard(4,'s'), new DWCard(4,'c'), new DWCard(13,'h')}, //FOUR OF A KIND
		new DWCard[] {new DWCard(5,'h'), new DWCard(5,'d'), new DWCard(5,'s'), new DWCard(9,'h'), new DWCard(9,'d')}, //FULL HOUSE
		new DWCard[] {new DWCard(7,'h'), new DWCard(7,'d'), new DWCard(8,'h'), new DWCard(8,'s'), new DWCard(11,'h')}, //TWO PAIR
		new DWCard[] {new DWCard(8,'h'), new DWCard(8,'d'), new DWCard(8,'s'), new DWCard(9,'c'), new DWCard(13,'h')}, //THREE OF A KIND
		new DWCard[] {new DWCard(11,'h'), new DWCard(11,'s'), new DWCard(8,'h'), new DWCard(9,'c'), new DWCard(3,'h')}, //PAIR
		new DWCard[] {new DWCard(2,'h'), new DWCard(4,'s'), new DWCard(3,'h'), new DWCard(5,'d'), new DWCard(3,'c')},
		new DWCard[] {new DWCard(2,'h'), new DWCard(4,'s'), new DWCard(8,'d'), new DWCard(9,'h'), new DWCard(11,'h')},
};
	
	public string TestEvaluateHand(){
		
		string result  = "\n";
		
		foreach(DWCard[] h in testHands){
			result += "Testing Hand:";
			result += PrintCards(h);
			result += "\n";		
			
			// SetCards keeps this array itself, so the highlight flags that EvaluateHand sets land
			// on these card objects and are read back below.
			hand.SetCards(h);
			hand.EvaluateHand();
			
			result += "Hand Result: ";
			result += hand.WinningMsg;
			result += ". Winning gmaNumber: ";
			result += hand.WinningNum;
			result += "\nHi-Light Card: ";
			foreach (DWCard c in h){
				if (c.IsHiLightCard){
					result += c.ToString();
					result += ",";
				}
			}
			
			result += "\n\n";
		}
		return result;
	}
	
	public string TestGetHandFromDeck(){
		
		string result  = "\n";
		
		for(int i=0; i<10; i ++){
	
		hand.GetFirstHand();
		
		result += "Got First Hand: ";
		
		result += PrintCards(hand.GetCards());
		result += "\n";
		
		// Holding the third card keeps it through GetSecondHand, which replaces only unheld cards.
		hand.GetCards()[2].ToggleHold();
		
		hand.GetSecondHand();
		
		result += "Got Second Hand: ";
		result += PrintCards(hand.GetCards());
		
		result += "\n\n";
		
		}
		
		return result;
		
	}
	
	/// <summary>
	/// Starts with a line break and leaves a trailing comma after the last card.
	/// </summary>
	private string PrintCards(DWCard[] cards){
		string result  = "\n";
		
		foreach(DWCard card in cards){
			result += card.ToString();
			result += ", ";
		}
		
		return result;
	}
	
	public string TestDoubleGame(){
		
		string result  = "\n";
		for(int i=0; i<10; i++){
			result += "Before Balance: ";
			result += poker.GetBalance();
			
			// Each round stakes 60 through LaunchDouble, which deducts it from the balance.
			DWDoubleGame dGame = poker.LaunchDouble(60);
			
			DWDoubleGame.DoubleResult dResult = DWDoubleGame.DoubleResult.Win ;
			
			// Keeps picking while the result is Win; the first other result ends the round, and
			// FinishDouble then credits the double game's current winnings.
			while (dResult == DWDoubleGame.DoubleResult.Win){
				result += "\nPick HiLo: ";
				result += PrintCards(dGame.DealDouble());
				result += "\nGame Msg before pick: ";
				result += dGame.getGameMsg();
				
				dResult = dGame.CheckWinning(3);
				
				
				result += "\nGame Msg after pick: ";
				result += dGame.getGameMsg();
				
				result += "\nWinning Msg: ";
				result += dGame.getWinningMsg();
			}
			
			poker.FinishDouble();
			
			result += "\nAfter Balance: ";
			result += poker.GetBalance();
			
			result += "\n\n";
		}
		return result;
	}
	
	
}
