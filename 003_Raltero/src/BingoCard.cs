/*
 * Runs one 5x5 bingo card: it takes in its 25 number objects, builds a grid of selected cells from
 * their states, and lights line and pattern indicators as cells are daubed. Events from the
 * scene's event manager drive it: a number selection or an auto-daub leads to CheckForBingos,
 * which counts lines and extra and bonus patterns, raises bingo events only when those totals
 * grow, and then highlights cells that are one short of a line or pattern. Card switching moves
 * cards 1 to 3 between two screen slots. Expiry or game end marks called but undaubed numbers as
 * expired. CardNumber and CardPositions must be set before ReceiveNumberObjects and
 * InitCardVisibilityState.
 */
using UnityEngine;
using Zenject;

/// <summary>
///   Holds bingo card logic.
/// </summary>
public class BingoCard : BingoNumberGridHolder, IBingoEventListener
{
	const bool ENABLE_ANTICIPATION = true;

    public UILabel cardLabelNumber;
    public Color cardTextColor;

    /// <summary>
    /// One-based card number; most array lookups in this class subtract 1 from it.
    /// </summary>
    public int CardNumber { get; set; }
	/// <summary>
	/// Twenty-five number slots stored row by row, so the cell at row y and column x lives at index
	/// y*5+x; ReceiveNumberObjects replaces the array, and every grid check here assumes at least
	/// 25 entries.
	/// </summary>
	BingoCardNumber[] cardNumbers = new BingoCardNumber[25];
	/// <summary>
	/// Screen slots for the visible cards, indexed by CardNumber - 1 in ShowCard and by 0 and 1 in
	/// ProcessCardSwitch; must be set through CardPositions before InitCardVisibilityState or any
	/// card switch.
	/// </summary>
	Vector3[] cardPositions;
    public BingoCardNumber[] CardNumbers
    {
        get { return cardNumbers;  }
    }

	/// <summary>
	/// Highest line-plus-extra-pattern total seen so far; CheckForBingos raises a bingo event only
	/// when a new total exceeds it, so each completed line is reported once.
	/// </summary>
	int previousMatchCount = 0;
	/// <summary>
	/// Same high-water mark, kept for bonus patterns.
	/// </summary>
	int previousBonusCount = 0;
	/// <summary>
	/// Line indicators: indexes 0 to 4 are columns, 5 to 9 are rows, 10 is the top-left to
	/// bottom-right diagonal and 11 the other diagonal, so at least 12 are needed.
	/// </summary>
	public GameObject[] bingoOvals;
	/// <summary>
	/// Pattern indicators; when more than 24 exist, each 2x2 extra pattern uses one indicator from
	/// 24 to 27, otherwise it lights four smaller pieces.
	/// </summary>
	public GameObject[] bingoSquares;
	/// <summary>
	/// One center graphic per card, chosen by CardNumber - 1 in ReceiveNumberObjects.
	/// </summary>
	public GameObject[] bingoCenter;

	/// <summary>
	/// When set, Awake skips the deal sound and registers no listeners, so the card never reacts to
	/// game events.
	/// </summary>
	public bool displayOnly = false;

    public Vector3[] CardPositions { set { cardPositions = value; } }

    void Awake()
    {
        if (displayOnly)
            return;

        // Play audio for dealing card
        SceneSingleton<BingoEventManager>.Instance.TriggerEvent(new BingoPlayAudioEvent("DealCard"));

        // For recieving card number called events
        SceneSingleton<BingoEventManager>.Instance.AddListener(this, "BingoNumberSelectedEvent");

        // Check if Switch card key is pressed
        SceneSingleton<BingoEventManager>.Instance.AddListener(this, "BingoSwitchCardEvent");

        // Handle game end
        SceneSingleton<BingoEventManager>.Instance.AddListener(this, "BingoGameEndAnimationEvent");

        // Expiry events are subscribed only when balls can expire; otherwise SetNumberToExpired is
        // reached only through the game-end handler.
        if(BingoGameControl.Instance.ballsExpire)
        {
			SceneSingleton<BingoEventManager>.Instance.AddListener(this, "BingoNumberExpiredEvent");
		}
    }

    /// <summary>
    /// CardNumber must already be set, because it decides both the parent index given to each
    /// number and which center graphic stays active; a CardNumber of 0 or above bingoCenter.Length
    /// would index outside bingoCenter.
    /// </summary>
    public virtual void ReceiveNumberObjects(BingoCardNumber[] numberArray)
	{
		cardNumbers = numberArray;
		// Set parent indexes in card ints
		SetParentIndex();
		// All center graphics are switched off first, so only the one for this card remains
		// visible.
		if(bingoCenter.Length > 0)
		{
			for(int i = 0; i < bingoCenter.Length; i++)
			{
				bingoCenter[i].SetActive(false);
			}
			bingoCenter[(CardNumber -1)].SetActive(true);
		}
	}

	 /// <summary>
	 /// Each number gets the card's label color and a zero-based card index; for example, card 2
	 /// gives cardParentIndex 1.
	 /// </summary>
	 void SetParentIndex()
	{
		for(int i = 0; i < cardNumbers.Length; ++i)
		{
            cardNumbers[i].LabelDefaultColor = cardTextColor;
			cardNumbers[i].cardParentIndex = CardNumber - 1;
		}
	}

	/// <summary>
	/// Starts every card off screen and then moves cards 1 and 2 into their slots, so a fresh deal
	/// shows the first two cards.
	/// </summary>
	public void InitCardVisibilityState()
	{
		HideCard(); // Move off screen
		if(CardNumber == 1 || CardNumber == 2)
		{
			ShowCard(); // Move into place
		}
		HideOvals(); // Hide all oval achieved indicators
        if (cardLabelNumber != null)
        cardLabelNumber.text = CardNumber.ToString();
	}

	/// <summary>
	/// Auto-daub: every number still in PLAYED (called but not marked) becomes SELECTED and raises
	/// its own daub event; the bingo check runs once after the loop, and only if at least one
	/// number changed.
	/// </summary>
	public void DaubAllCalledNumbers()
	{
		bool daubed = false;

		foreach(BingoCardNumber number in cardNumbers)
		{
			if(number.ScoreState == BINGO_BALL_SCORE_STATE.PLAYED)
			{
				number.ChangeState(BINGO_BALL_SCORE_STATE.SELECTED); // Change marked numbers to selected numbers
				SceneSingleton<BingoEventManager>.Instance.TriggerEvent(new BingoDaubEvent(number)); // Daub the number
				daubed = true;
			}
		}

		if(daubed)
			CheckForBingos();
	}

	/// <summary>
	/// Builds the selection grid as [row, column] from the row-major number array; for example,
	/// cardNumbers[7] lands at [1,2]. All the checks below read this grid rather than the numbers
	/// themselves.
	/// </summary>
	bool[,] GetSelectedNumberArray()
	{
	    var selectedNumbers = new bool[5, 5];
		int numIndex = 0;
		for(var y = 0; y < 5; ++y)
		{
			for(var x = 0; x < 5; ++x)
			{
				selectedNumbers[y,x] = (cardNumbers[numIndex].ScoreState == BINGO_BALL_SCORE_STATE.SELECTED);
				numIndex ++;
			}
		}
		return selectedNumbers;
	}
    /// <summary>
    /// Counts marked numbers, leaving out the center cell even when its state is SELECTED.
    /// </summary>
    public int GetDaubedNumbers()
    {
        int daubedNumbers = 0;

        foreach (var number in cardNumbers)
        {
            if (number.ScoreState == BINGO_BALL_SCORE_STATE.SELECTED && !number.centerNumber)
            {
                daubedNumbers++;
            }
        }

        return daubedNumbers;
    }
    /// <summary>
    /// Counts numbers that were called but never daubed, whether still PLAYED or already EXPIRED.
    /// </summary>
    public int GetNonDaubedNumbers()
    {
        int nonDaubedNumbers = 0;

        foreach (var number in cardNumbers)
        {
            if ((number.ScoreState == BINGO_BALL_SCORE_STATE.PLAYED) || (number.ScoreState == BINGO_BALL_SCORE_STATE.EXPIRED))
            {
                nonDaubedNumbers++;
            }
        }

        return nonDaubedNumbers;
    }

    /// <summary>
    /// Writes the grid to the log as text, one line per outer loop pass; the pattern checks call it
    /// each time they run.
    /// </summary>
    void DebugSelectedNumberArray(bool[,] selectedNumbers)
	{
		string print = "";
		for(var y = 0; y < 5; ++y)
		{
			for(var x = 0; x < 5; ++x)
			{
				
				print += selectedNumbers[x,y].ToString();
				print += ",";
			}
			print += "\n";
		}
		Debug.Log(print);
	}

	/// <summary>
	/// Counts complete rows, columns and diagonals and lights the matching oval for each one. Ovals
	/// are only switched on here, never off, so earlier lines stay lit. A full card scores 12: 5
	/// rows, 5 columns and 2 diagonals.
	/// </summary>
	public int CheckMatches()
	{
		int matches = 0;
		//get all the numbers in the selected state
		bool[,] selectedNumbers = GetSelectedNumberArray();

		//check rows
		for(var y = 0; y < 5; ++y)
		{
			bool row = true;
			for(var x = 0; x < 5; ++x)
			{
				if(!selectedNumbers[y,x])
				{
					row = false;
				}
			}
			if(row)
			{
				matches ++;
				// Row y uses oval 5 + y; for example, the middle row lights oval 7.
				ShowOval(5+y);
			}
		}
		//check columns
		for(var x = 0; x < 5; ++x)
		{
			bool column = true;
			for(var y = 0; y < 5; ++y)
			{
				if(!selectedNumbers[y,x])
				{
					column = false;
				}
			}
			if(column)
			{
				matches ++;
				// Column x uses oval x.
				ShowOval(x);
			}
		}
		//check diagonals
		if( selectedNumbers[0,0] && selectedNumbers[1,1] && selectedNumbers[2,2] && selectedNumbers[3,3] && selectedNumbers[4,4] )
		{
			matches ++;
			ShowOval(10);
		} 
		if( selectedNumbers[0,4] && selectedNumbers[1,3] && selectedNumbers[2,2] && selectedNumbers[3,1] && selectedNumbers[4,0] )
		{
			matches ++;
			ShowOval(11);
		} 
		return matches;
	}
    /// <summary>
    /// Counts five extra patterns, four 2x2 corner blocks plus the four corner cells, and lights
    /// their squares; CheckForBingos adds the result to the line count.
    /// </summary>
    public int CheckExtraPatterns()
	{
		bool[,] selectedNumbers = GetSelectedNumberArray();
		// debug
		DebugSelectedNumberArray(selectedNumbers);
		int patterns = 0;

		//1 X 2 square
		if(selectedNumbers[3,0] && selectedNumbers[4,0] && selectedNumbers[3,1] && selectedNumbers[4,1])
		{
			patterns ++;
			//Chain link
            if (bingoSquares.Length > 24)
            {
                ShowSquare(25);
            }
            else
            {
                ShowSquare(2);
                ShowSquare(3);
                ShowSquare(6);
                ShowSquare(7);
            }

		}
		//3,3 X 4,4 square
		if(selectedNumbers[3,3] && selectedNumbers[3,4] && selectedNumbers[4,3] && selectedNumbers[4,4])
		{
			patterns ++;
			//Chain link
            if (bingoSquares.Length > 24)
            {
                ShowSquare(27);
            }
            else
            {
                ShowSquare(15);
                ShowSquare(14);
                ShowSquare(10);
                ShowSquare(11);
            }

		}
		//0,0 X 1,1 square
		if(selectedNumbers[0,0] && selectedNumbers[1,0] && selectedNumbers[0,1] && selectedNumbers[1,1])
		{
			patterns ++;
			//Chain link
            if (bingoSquares.Length > 24)
            {
                ShowSquare(24);
            }
            else
            {
                ShowSquare(0);
                ShowSquare(1);
                ShowSquare(4);
                ShowSquare(5);
            }

		}
		//0,3 X 1,4 square
		if(selectedNumbers[0,3] && selectedNumbers[1,3] && selectedNumbers[0,4] && selectedNumbers[1,4])
		{
			patterns ++;
            if (bingoSquares.Length > 24)
            {
                ShowSquare(26);
            }
            else
            {
                ShowSquare(8);
                ShowSquare(9);
                ShowSquare(12);
                ShowSquare(13);
            }
		}
		//four corners
		if(selectedNumbers[0,0] && selectedNumbers[4,0] && selectedNumbers[0,4] && selectedNumbers[4,4])
		{
			patterns ++;
			// The four-corner pattern always asks for squares 0, 3, 12 and 15, whatever the number
			// of square indicators.
			ShowSquare(0);
			ShowSquare(3);
			ShowSquare(12);
			ShowSquare(15);
		}
		return patterns;
	}

	/// <summary>
	/// Checks four six-cell bonus shapes and lights six squares for each; the result is how many
	/// shapes are complete, from 0 to 4.
	/// </summary>
	public int CheckBonusPatterns()
	{
		bool[,] selectedNumbers = GetSelectedNumberArray();
		// debug
		DebugSelectedNumberArray(selectedNumbers);
		int patterns = 0;
		
		//first pattern
        if ((selectedNumbers[1, 0] && selectedNumbers[3, 0] && selectedNumbers[1, 2] && selectedNumbers[3, 2] &&
            selectedNumbers[1, 4] && selectedNumbers[3, 4]))
		{
			patterns++;
			ShowSquare(1);
			ShowSquare(2);
			ShowSquare(21);
			ShowSquare(22);
			ShowSquare(13);
			ShowSquare(14);
		}
		// 2nd pattern
        if ((selectedNumbers[0, 1] && selectedNumbers[2, 1] && selectedNumbers[4, 1] && selectedNumbers[0, 3] && selectedNumbers[2, 3] &&
            selectedNumbers[4, 3]))
		{
			patterns++;
			ShowSquare(4);
			ShowSquare(17);
			ShowSquare(7);
			ShowSquare(8);
			ShowSquare(18);
			ShowSquare(11);
		}
		// 3rd pattern
        if ((selectedNumbers[2, 0] && selectedNumbers[1, 1] && selectedNumbers[3, 1] && selectedNumbers[0, 2] && selectedNumbers[4, 2] &&
            selectedNumbers[2, 3]))
		{
			patterns++;
			ShowSquare(16);
			ShowSquare(5);
			ShowSquare(6);
			ShowSquare(20);
			ShowSquare(23);
			ShowSquare(18);
		}
		// 4th pattern
        if ((selectedNumbers[2, 1] && selectedNumbers[0, 2] && selectedNumbers[4, 2] && selectedNumbers[1, 3] && selectedNumbers[3, 3] &&
            selectedNumbers[2, 4]))
		{
			patterns++;
			ShowSquare(17);
			ShowSquare(20);
			ShowSquare(23);
			ShowSquare(9);
			ShowSquare(10);
			ShowSquare(19);
		}
		return patterns;
	}

	/// <summary>
	/// Runs after each number selection or auto-daub. Example: with previousMatchCount at 1,
	/// completing a row and a column together makes matches 3, so a single BingoGotBingoEvent
	/// carries a total of 3 and a count of 2, and the mark moves to 3. Bonus patterns raise one
	/// event for any increase, with no count. Anticipation highlights are refreshed at the end in
	/// every case.
	/// </summary>
	int CheckForBingos()
	{		
		int matches = CheckMatches();
		// Extra patterns add to the same total as lines, so they trigger the same bingo event.
		if(BingoScoreCalculator.Instance.ExtraPatternsSelected)
		{
			matches += CheckExtraPatterns ();
		}

		if (matches > previousMatchCount) // Did we score a new Bingo?
		{
			// The difference is positive inside this branch, so the conversion to ulong cannot
			// wrap.
			ulong? gotNumber = (ulong)(matches - previousMatchCount);
			
			SceneSingleton<BingoEventManager>.Instance.TriggerEvent(new BingoGotBingoEvent(matches, this, gotNumber));
			previousMatchCount = matches;
		}

		if(BingoScoreCalculator.Instance.BonusPatternsSelected)
		{
			int bonusPatterns = CheckBonusPatterns();

			if (bonusPatterns > previousBonusCount) // Did we score a new Bonus?
			{ 
				SceneSingleton<BingoEventManager>.Instance.TriggerEvent(new BingoGotBonusBingoEvent(this));
				previousBonusCount = bonusPatterns;
			}
		}

        CheckForPotentialBingos();

		return matches;
	}

    /// <summary>
    /// Reports how many lines and patterns are one number away, using the same counting as the
    /// highlight pass but without touching any number visuals.
    /// </summary>
    public int NumOrphanedBingos()
    {
        return CheckForPotentialBingos(false);
    }


    /// <summary>
    /// A line counts only when exactly one of its cells is unselected; completed lines (zero
    /// missing) and lines with two or more missing are ignored. Example: row 2 with columns 0, 1, 3
    /// and 4 selected highlights index 12 and adds 1.
    /// </summary>
    int CheckForPotentialBingos(bool highlightPotentials = true)
    {
        int potentialBingos = 0; // This is a vairabale that will be retuened telling the player how many cards are left away from a bingo and/or pattern.

        // Get all the numbers in the selected state
        bool[,] selectedNumbers = GetSelectedNumberArray();

        // cout the missing numbers in each row
        for (int i = 0; i < 5; i++)
        {
            int missingNumbers = 0;
            int missingX = 0;
            int missingY = 0;

            for (int j = 0; j < 5; j++)
            {
                if (!selectedNumbers[i, j])
                {
                    missingNumbers++;
                    missingY = i;
                    missingX = j;

                    // To save a little time, if they have two numbers missing don't run a check
                    if (missingNumbers > 1)
                    {
                        // Stopping at the second gap leaves missingNumbers at 2, which is enough
                        // to rule the row out.
                        break;
                    }
                }
            }
            if (missingNumbers == 1)
            {
                // If we have 1 number missing show an anticipation
                if (highlightPotentials) HighlightPotentialBingo(GetNumberIndex(missingX, missingY));
                potentialBingos++;
            }

        }

        // Count the missing numbers in each column
        for (int i = 0; i < 5; i++)
        {
            int missingNumbers = 0;
            int missingX = 0;
            int missingY = 0;

            for (int j = 0; j < 5; j++)
            {
                if (!selectedNumbers[j, i])
                {
                    missingNumbers++;
                    missingY = j;
                    missingX = i;

                    // To save a little time, if they have two numbers missing don't run a check
                    if (missingNumbers > 1)
                    {
                        break;
                    }
                }
            }
            if (missingNumbers == 1)
            {
                // If we have 1 number missing show an anticipation
                if (highlightPotentials) HighlightPotentialBingo(GetNumberIndex(missingX, missingY));
                potentialBingos++;
            }

        }
        // Count missing diagonals
        int missingDiagonalNumbers = 0;
        int diagonalMissingX = 0;
        int diagonalMissingY = 0;
        for (int i = 0; i < 5; i++)
        {
            if (!selectedNumbers[i, i])
            {
                missingDiagonalNumbers++;
                diagonalMissingY = i;
                diagonalMissingX = i;
            }
            // The diagonal loops test the count after every cell rather than only on a gap, with
            // the same outcome.
            if (missingDiagonalNumbers > 1)
            {
                break;
            }
        }
        if (missingDiagonalNumbers == 1)
        {
            // If we have 1 number missing show an anticipation
            if (highlightPotentials) HighlightPotentialBingo(GetNumberIndex(diagonalMissingX, diagonalMissingY));
            potentialBingos++;
        }

        // Count reverse diagonals
        missingDiagonalNumbers = 0;
        diagonalMissingX = 0;
        diagonalMissingY = 0;
        for (int i = 0; i < 5; i++)
        {
            if (!selectedNumbers[i, 4 - i])
            {
                missingDiagonalNumbers++;
                diagonalMissingY = i;
                diagonalMissingX = 4 - i;
            }
            if (missingDiagonalNumbers > 1)
            {
                break;
            }
        }
        if (missingDiagonalNumbers == 1)
        {
            // If we have 1 number missing show an anticipation
            if (highlightPotentials) HighlightPotentialBingo(GetNumberIndex(diagonalMissingX, diagonalMissingY));
            potentialBingos++;
        }

        // Pattern near-misses are added only when at least one pattern group is enabled in the
        // score settings.
        if (BingoScoreCalculator.Instance.ExtraPatternsSelected || BingoScoreCalculator.Instance.BonusPatternsSelected)
        {
            potentialBingos += CheckForPotentialBingosExtraPatterns(selectedNumbers, highlightPotentials);
        }

        return potentialBingos;
    }



    /// <summary>
    /// Each array marks the cells of one pattern; only the groups enabled in the score settings are
    /// checked, and each pattern adds at most 1.
    /// </summary>
    int CheckForPotentialBingosExtraPatterns(bool[,] selectedNumbers, bool highlightPotentials)
    {
        int potentialBingosInPatterns = 0; // This is a vairabale that will be retuened telling the player how many cards are left away from a bingo and/or pattern.

        if (BingoScoreCalculator.Instance.ExtraPatternsSelected)
        {
            // Go through the Four square pattern
            bool[] fourSquare =
            {
                false,false,false,true,true,
                false,false,false,true,true,
                false,false,false,false,false,
                false,false,false,false,false,
                false,false,false,false,false
            };
            if (CheckForPotentialBingoOnPattern(fourSquare, selectedNumbers, highlightPotentials)) potentialBingosInPatterns++;

            // Go through the Plus sign pattern
            bool[] plusSign =
            {
                true,true,false,false,false,
                true,true,false,false,false,
                false,false,false,false,false,
                false,false,false,false,false,
                false,false,false,false,false
            };
            if (CheckForPotentialBingoOnPattern(plusSign, selectedNumbers, highlightPotentials)) potentialBingosInPatterns++;

            // Go through the Small Square pattern
            bool[] smallSquare =
            {
                false,false,false,false,false,
                false,false,false,false,false,
                false,false,false,false,false,
                false,false,false,true,true,
                false,false,false,true,true
            };
            if (CheckForPotentialBingoOnPattern(smallSquare, selectedNumbers, highlightPotentials)) potentialBingosInPatterns++;

            // Go through the totes BINGO pattern
            bool[] totesBingo =
            {
                false,false,false,false,false,
                false,false,false,false,false,
                false,false,false,false,false,
                true,true,false,false,false,
                true,true,false,false,false
            };
            if (CheckForPotentialBingoOnPattern(totesBingo, selectedNumbers, highlightPotentials)) potentialBingosInPatterns++;

            // Go throught the Four Corners pattern
            bool[] fourCorners =
            {
                true,false,false,false,true,
                false,false,false,false,false,
                false,false,false,false,false,
                false,false,false,false,false,
                true,false,false,false,true
            };
            if (CheckForPotentialBingoOnPattern(fourCorners, selectedNumbers, highlightPotentials)) potentialBingosInPatterns++;
        }

        if (BingoScoreCalculator.Instance.BonusPatternsSelected)
        {
            // Go through the THe ! pattern
            bool[] doorBell =
            {
                false,true,false,true,false,
                false,false,false,false,false,
                false,true,false,true,false,
                false,false,false,false,false,
                false,true,false,true,false
            };
            if (CheckForPotentialBingoOnPattern(doorBell, selectedNumbers, highlightPotentials)) potentialBingosInPatterns++;

            // Go through the Crazy Ladder pattern
            bool[] crazyLadder =
            {
                false,false,false,false,false,
                true,false,true,false,true,
                false,false,false,false,false,
                true,false,true,false,true,
                false,false,false,false,false
            };
            if (CheckForPotentialBingoOnPattern(crazyLadder, selectedNumbers, highlightPotentials)) potentialBingosInPatterns++;

            // Go through the Snake pattern
            bool[] snake =
            {
                false,false,true,false,false,
                false,true,false,true,false,
                true,false,false,false,true,
                false,false,true,false,false,
                false,false,false,false,false
            };
            if (CheckForPotentialBingoOnPattern(snake, selectedNumbers, highlightPotentials)) potentialBingosInPatterns++;

            // Go through the Spiral pattern
            bool[] spiral =
            {
                false,false,false,false,false,
                false,false,true,false,false,
                true,false,false,false,true,
                false,true,false,true,false,
                false,false,true,false,false
            };
            if (CheckForPotentialBingoOnPattern(spiral, selectedNumbers, highlightPotentials)) potentialBingosInPatterns++;
        }


        return potentialBingosInPatterns;
    }

    /// <summary>
    /// Compares the pattern with the grid cell by cell, reading pattern entry y*5+x against
    /// selectedNumbers[x, y], so a pattern row stands for a card column; for example, fourSquare's
    /// entries 3, 4, 8 and 9 map to cells [3,0], [4,0], [3,1] and [4,1], the block
    /// CheckExtraPatterns tests first. Every missing cell is counted with no early exit, and a
    /// near-miss needs exactly one.
    /// </summary>
    bool CheckForPotentialBingoOnPattern(bool[] pattern, bool[,] selectedNumbers, bool highlightPotentials)
    {
        bool potentialBingo = false;
        int missingX = 0;
        int missingY = 0;
        int missingCount = 0;

        for (int x = 0; x < 5; x++)
        {
            for (int y = 0; y < 5; y++)
            {
                if (!selectedNumbers[x, y] && pattern[GetNumberIndex(x, y)])
                {
                    missingCount++;
                    missingX = x;
                    missingY = y;
                }
            }
        }
        if (missingCount == 1)
        {
            //If we have 1 number missing show an anticipation
            if (highlightPotentials) HighlightPotentialBingo(GetNumberIndex(missingY, missingX));
            potentialBingo = true;
        }


        return potentialBingo;
    }

	/// <summary>
	/// Expired numbers get no anticipation effect.
	/// </summary>
	void HighlightPotentialBingo(int numberIndex)
    {
		if(cardNumbers[numberIndex].ScoreState != BINGO_BALL_SCORE_STATE.EXPIRED)
		{
			cardNumbers[numberIndex].ShowAnticipationEffect();
		}
    }

    //Returns the position in the list of 25 numbers for the given X and Y coordinates along the card
    int GetNumberIndex(int x, int y)
    {
        // Walks the grid in row order, which yields y*5+x; for example, (3, 2) gives 13.
        // Coordinates outside 0 to 4 fall through and return 25, one past the last slot.
        var index = 0;
        for (var yCount = 0; yCount < 5; yCount++)
        {
            for (var xCount = 0; xCount < 5; xCount++)
            {
                if (yCount == y && xCount == x)
                {
					return index;
                }
                index ++;
            }
        }

        return index;
    }

	/// <summary>
	/// Parks the card 3000 units above its parent rather than deactivating the object.
	/// </summary>
	void HideCard()
	{
        transform.localPosition = Vector3.up * 3000;
	}

	void ShowCard()
	{
        transform.localPosition = cardPositions[CardNumber - 1];
	}

	/// <summary>
	/// Only cards 1 to 3 move. A negative SelectedCard shifts the view to cards 2 and 3 in slots 0
	/// and 1 and hides card 1; any other value shows cards 1 and 2 and hides card 3.
	/// </summary>
	void ProcessCardSwitch(BingoSwitchCardEvent evt)
	{
		if(evt.SelectedCard < 0)
		{
			if(CardNumber == 1)
			{
				HideCard();
			}
			if(CardNumber == 2)
			{
                transform.localPosition = cardPositions[0];
			}
			if(CardNumber == 3)
			{
                transform.localPosition = cardPositions[1];
			}
		}
		else
		{
			if(CardNumber == 1)
			{
                transform.localPosition = cardPositions[0];
			}
			if(CardNumber == 2)
			{
                transform.localPosition = cardPositions[1];
			}
			if(CardNumber == 3)
			{
				HideCard();
			}
		}
	}

	void ShowOval(int ovalIndex)
	{
		bingoOvals[ovalIndex].SetActive(true);
	}

	void HideOvals()
	{
		foreach(GameObject oval in bingoOvals)
		{
			oval.SetActive(false);
		}
	}

	/// <summary>
	/// Indexes beyond the array are skipped, so patterns can name squares that a card layout does
	/// not have.
	/// </summary>
	void ShowSquare(int squareIndex)
	{
        if (bingoSquares.Length > squareIndex)
		{
			bingoSquares[squareIndex].SetActive(true);
		}
	}

	void HideSquares()
	{
		foreach(GameObject square in bingoSquares)
		{
			square.SetActive(false);
		}
	}

    /// <summary>
    /// Acts only on the first number with this value, and only a PLAYED number becomes EXPIRED;
    /// numbers that are daubed, not yet played or already expired are left as they are. The null
    /// check covers calls made after OnDestroy clears the array.
    /// </summary>
    void SetNumberToExpired(int num)
    {
        if (cardNumbers == null) return;

        for (int i = 0; i < cardNumbers.Length; ++i)
        {
            if (cardNumbers[i].Number == num)
            {
                // Already expired? avoid triggering events multiple times unintentionally
                if (cardNumbers[i].ScoreState != BINGO_BALL_SCORE_STATE.PLAYED) { break; }

                cardNumbers[i].ChangeState(BINGO_BALL_SCORE_STATE.EXPIRED);
                break;
            }
        }
    }
    /// <summary>
    /// Destroys the number objects and indicators and issues Destroy on each child transform; the
    /// number array is then set to null, which SetNumberToExpired checks for.
    /// </summary>
    void OnDestroy()
    {
        foreach (var cardNumber in cardNumbers)
        {
            Destroy(cardNumber);
        }
        cardNumbers = null;
        cardPositions = null;
        foreach (var bingoOval in bingoOvals)
        {
            Destroy(bingoOval);
        }
        foreach (var bingoSquare in bingoSquares)
        {
            Destroy(bingoSquare);
        }
        foreach (Transform child in transform)
        {
            Destroy(child);
        }
    }

	/// <summary>
	/// Dispatches on the exact event type, so subclasses of these events are not handled. Returns
	/// false for every event.
	/// </summary>
	public bool HandleEvent(IBingoEvent evt) {

		if (evt.GetType() == typeof(BingoNumberSelectedEvent))
		{
            CheckForBingos();
        }
		else if (evt.GetType() == typeof(BingoSwitchCardEvent))
		{
			ProcessCardSwitch(evt as BingoSwitchCardEvent);
		}
        else if(evt.GetType() == typeof(BingoNumberExpiredEvent))
        {            
            SetNumberToExpired((evt as BingoNumberExpiredEvent).Number);
        }
        else if (evt.GetType() == typeof(BingoGameEndAnimationEvent))
        {
            // Set all numbers we haven't selected yet to expired!
            for(int i = 1; i <= 75; ++i)
            {
                SetNumberToExpired(i);
            }
            return false;
        }
		return false;
	}
	public bool CleanupListeners() {
		return true;
	}

	/// <summary>
	/// Detaches by event name only when the manager is non-null; returns true either way.
	/// </summary>
	public bool CleanupListeners(BingoEventManager instance)
	{
		if(instance != null) {
			instance.DetachListener(this, "BingoSwitchCardEvent");
			instance.DetachListener(this, "BingoNumberSelectedEvent");
            instance.DetachListener(this, "BingoNumberExpiredEvent");
        }
		
		return true;
	}

	/// <summary>
	/// Copies another card's state number by number and indicator by indicator, matched by index;
	/// the source card needs arrays at least as long as this card's.
	/// </summary>
	public void SetupFromExisting(BingoCard card)
	{
		for(int i = 0 ; i < cardNumbers.Length; i++)
		{
			cardNumbers[i].SetupFromExisting(card.cardNumbers[i]);
		}

		for(int i = 0 ; i < bingoOvals.Length; i++)
		{
			bingoOvals[i].SetActive(card.bingoOvals[i].activeSelf);
		}
		for(int i = 0 ; i < bingoSquares.Length; i++)
		{
			bingoSquares[i].SetActive(card.bingoSquares[i].activeSelf);
		}
	}
}
