using UnityEngine;
using System;
using System.Collections.Generic;
using UnityEngine.UI;

/// <summary>
/// Lays out a rows by columns grid of number cells under this transform and fills them either 1..N
/// in order (review board) or with random column-banded numbers (card), optionally rigged so
/// scripted bonus lines will be called.
/// </summary>
public class BingoNumberGrid : MonoBehaviour, IBingoEventListener
{
    public enum FLOW_DIRECTION
    {
        HORIZONTAL,
        VERTICAL
    }

    public int rows = 5;
    public int columns = 5;
    public float cellWidth = 10.0f;
    public float cellHeight = 10.0f;
    public float cellScale = 50.0f;
    public BingoNumberGridHolder gridHolderObject = null;
    public FLOW_DIRECTION flowDirection = FLOW_DIRECTION.HORIZONTAL;
    public float xSpacing = 0.0f;
    public float ySpacing = 0.0f;
    public GameObject numberPrefab = null;
    public bool isCard = true;
    public string scriptedBonusResult = "";

    private GameObject[,] cells;
    // Used to display without the collider enabled for a background
    private bool displayOnly = false;

    public bool populateOnInstantiation = false;

    private BingoSelectionBasket bingoSelectionBasket = null;
    private List<BingoCardNumber> puzzlePieceCells = new List<BingoCardNumber>();

    public List<BingoCardNumber> PuzzlePieceCells 
    {
        get { return puzzlePieceCells;}
        set { puzzlePieceCells = value;}
    
    }
	
	/// <summary>
	/// Runs before Start, so cells exist and the holder knows this grid before any populate event
	/// or Start populates them.
	/// </summary>
	void Awake() 
    {	
        // Display-only cards never listen for populate events and get their colliders disabled, so
        // they cannot be tapped.
        if(gridHolderObject && gridHolderObject is BingoCard && ((BingoCard)gridHolderObject).displayOnly)
        {
            displayOnly = true;
        }

        if(!displayOnly)
        {
            SceneSingleton<BingoEventManager>.Instance.AddListener(this, "BingoPopulateCardEvent");
        }

        //If this is a card, this will have a holder (even a null one)
        if(gridHolderObject != null)
        {
            gridHolderObject.NumberGrid = this;
        }
        
        // Order matters: the array must be sized before objects are created, and objects must
        // exist before they are positioned.
        InitializeGrid();
        CreateGridObjects();
        PositionGridObjects();
    }

    // Use this for initialization
    void Start () 
    {
        bingoSelectionBasket = GameObject.Find("Ball Selection Basket").GetComponent<BingoSelectionBasket>();

        // Review boards are numbered every time; cards are filled here only when scripted or
        // flagged, otherwise they wait for BingoPopulateCardEvent.
        if(gridHolderObject.GetType() == typeof(BingoReviewBoard))
        {
            PopulateGridObjectsSequential();
        }
        else
        {
            // check if scripted bonus exists
            if(scriptedBonusResult != "")
            {
                PopulateGridObjectsScriptedBonus();
            }
            else if(displayOnly || populateOnInstantiation)
            {
               
                PopulateGridObjectsRandomized(); 
            }
            
        }
    }

    private void PopulateNumbersForCard()
    {
        if(gridHolderObject.GetType() == typeof(BingoCard))
        {
            PopulateGridObjectsRandomized();
        }
    }
    
    /// <summary>
    /// Horizontal indexes cells[row, col] and vertical cells[col, row]; every loop below must use
    /// the same order as the chosen flow.
    /// </summary>
    private void InitializeGrid()
    {
        if(flowDirection == FLOW_DIRECTION.HORIZONTAL)
        {
            cells = new GameObject[rows,columns];
        }
        else if (flowDirection == FLOW_DIRECTION.VERTICAL)
        {
            cells = new GameObject[columns,rows];
        }
    }
    
    private void CreateGridObjects()
    {
        BingoEventManager instance = SceneSingleton<BingoEventManager>.Instance;

        if(flowDirection == FLOW_DIRECTION.HORIZONTAL)
        {
            for(int r = 0; r < rows; r++)
            {
                for(int c = 0; c < columns; c++)
                {
                    cells[r,c] = Instantiate(numberPrefab);
                    if(isCard && !displayOnly)
                        cells[r,c].GetComponent<BingoCardNumber>().ListenerSetup(instance);
                    else if(displayOnly)
                        cells[r,c].GetComponent<Collider>().enabled = false;
                }
            }
        }
        else if (flowDirection == FLOW_DIRECTION.VERTICAL)
        {
            for(int c = 0; c < columns; c++)
            {
                for(int r = 0; r < rows; r++)
                {
                    cells[c,r] = Instantiate(numberPrefab);
                    if(isCard && !displayOnly)
                        cells[c,r].GetComponent<BingoCardNumber>().ListenerSetup(instance);
                    else if(displayOnly)
                        cells[c,r].GetComponent<Collider>().enabled = false;
                }
            }
        }
    }
    
    // Positions the Game Objects matching the original instantiation pattern,
    // then resizes them based on the offset and a cell size
    private void PositionGridObjects()
    {
        //scaler for all objects
        float scale = 1.0f;
        // Both divisors stay at 1, so each step is exactly cell size plus spacing; with cellWidth
        // 10 and xSpacing 2, columns sit at x = 0, 12, 24 ...
        float tablescale = 1.0f;

        float xOffset = 0;
        float yOffset = 0;

        if(flowDirection == FLOW_DIRECTION.HORIZONTAL)
        {
            for(int r = 0; r < rows; r++)
            {
                for(int c = 0; c < columns; c++)
                {
                    Transform cellTransform = cells[r,c].transform;
                    cellTransform.parent = this.transform;
                    cellTransform.localPosition = new Vector3(xOffset, yOffset, 0);

                    cellTransform.transform.localScale = new Vector3(cellScale, cellScale, 1f);
                     
                    // Rows grow downward: y goes negative, and x returns to 0 after the last
                    // column.
                    xOffset = xOffset + ((cellWidth + xSpacing)/ scale);
                    
                    if(c == columns-1)
                    {
                        xOffset = 0;
                        yOffset = yOffset - ((cellHeight + ySpacing) / tablescale);
                    }
                }
            }
        }
        else if (flowDirection == FLOW_DIRECTION.VERTICAL)
        {
            for(int c = 0; c < columns; c++)
            {
                for(int r = 0; r < rows; r++)
                {
                    Transform cellTransform = cells[c,r].transform;
                    cellTransform.parent = this.transform;
                    cellTransform.localPosition = new Vector3(xOffset, yOffset, 0);

                    cellTransform.transform.localScale = new Vector3(cellScale, cellScale, 1f);

                    yOffset = yOffset - ((cellHeight + ySpacing) / tablescale);
                    
                    if(r == rows-1)
                    {
                        yOffset = 0;
                        xOffset = xOffset + ((cellWidth + xSpacing) / scale);
                    }
                }
            }
        }
    }

    // BoardNumber Prefab lets user select a number on a board
    private void PopulateGridObjectsSequential()
    {
        // Numbers run 1..rows*columns in flow order, so a horizontal 5x5 board has 1..5 on its
        // first row and a vertical one has 1..5 down its first column.
        int counter = 1;

        // objectsToHandle is part of a temporary workaround to get objects back to the
        // grid holder without using the REALLY slow gameObject.GetComponent<>(); call
        BingoBoardNumber[] objectsToHandle = new BingoBoardNumber[rows*columns];

        if(flowDirection == FLOW_DIRECTION.HORIZONTAL)
        {
            for(int r = 0; r < rows; r++)
            {
                for(int c = 0; c < columns; c++)
                {
                    GameObject cell = cells[r,c];
                    cell.name = "Number_"+counter;
                    BingoBoardNumber boardNumber = cell.GetComponent<BingoBoardNumber>();
                    boardNumber.Number = counter;
                    
                    // counter starts at 1, so the array slot is counter-1.
                    objectsToHandle[counter-1] = boardNumber;
                    counter++;
                }
            }
        }
        else if (flowDirection == FLOW_DIRECTION.VERTICAL)
        {
            for(int c = 0; c < columns; c++)
            {
                for(int r = 0; r < rows; r++)
                {
                    GameObject cell = cells[c,r];
                    cell.name = "Number_"+counter;
                    BingoBoardNumber boardNumber = cell.GetComponent<BingoBoardNumber>();
                    boardNumber.Number = counter;

                    objectsToHandle[counter-1] = boardNumber;
                    counter++;
                }
            }
        }

        if(gridHolderObject != null)
        {
            gridHolderObject.ReceiveNumberObjects(objectsToHandle);
        }
    }

    // BingoCardNumber Prefab lets user mark letters with numbers
    private void PopulateGridObjectsRandomized()
    {
        int counter = 1;
        // objectsToHandle is part of a temporary workaround to get objects back to the
        // grid holder without using the REALLY slow gameObject.GetComponent<>(); call
        BingoCardNumber[] objectsToHandle = new BingoCardNumber[rows*columns];

        // Column c draws from its 15-number band starting at 1 + 15c; for c = 1 that is 16, with
        // rangeMax 29.
        for(int c = 0; c < columns; c++)
        {
            int rangeMin =  1 + (c*15);
            int rangeMax = rangeMin + 13;
            // Returns distinct values, so no column repeats a number; rows must not exceed the
            // size of the band.
            int[] randomNumbers = RandomSubsetOfRange(rangeMin, rangeMax, rows);
            
            for(int r = 0; r < rows; r++)
            {
                GameObject cell = cells[r,c];
                cell.name = "Number_"+randomNumbers[r];
                BingoCardNumber cardNumber = cell.GetComponent<BingoCardNumber>();
                cardNumber.Number = randomNumbers[r];
                cardNumber.centerNumber = false;
                
                objectsToHandle[counter-1] = cardNumber;
                counter++;

                // The centre cell is the free space: pre-selected, number 0 and blank label. This
                // assumes at least a 3x3 grid.
                if(c == 2 && r == 2)
                {
                    cardNumber.centerNumber = true;
                    cardNumber.ChangeState(BINGO_BALL_SCORE_STATE.SELECTED);
                    cardNumber.Number = 0;
                    cardNumber.label.text = "";
                }
            }
        }


        // Picks PuzzlePiecesPerCard distinct non-centre cells by retrying on a collision; if that
        // count is at least the number of non-centre cells the loop never ends.
        if(bingoSelectionBasket.HidePrizeBalls)
        {  
            puzzlePieceCells.Clear();

            for(int i = 0; i < BingoProgressionManager.Instance.PuzzlePiecesPerCard; i++)
            {
                int rando = UnityEngine.Random.Range(0,objectsToHandle.Length );
                bool foundNewSquare = !(objectsToHandle[rando].centerNumber || objectsToHandle[rando].IsPuzzlePiece);
                
                if(foundNewSquare)
                {
                    objectsToHandle[rando].gameObject.SetActive(true);
                    
                    objectsToHandle[rando].IsPuzzlePiece = true;
                    puzzlePieceCells.Add(objectsToHandle[rando]);
                    objectsToHandle[rando].IsPrizePuzzlePiece = true;
                    
                }
                else
                    i--;
            }
        }
        

        if(gridHolderObject != null)
        {
            ((BingoCard)gridHolderObject).ReceiveNumberObjects(objectsToHandle);
        }
    }

    /// <summary>
    /// Builds a card on which bingoCount whole lines can be completed by balls already in the
    /// selection basket, by overwriting line cells with basket numbers from that column.
    /// </summary>
    private void PopulateGridObjectsScriptedBonus()
    {
        int bingoCount = 0;
        List<List<int>> numbersByColumn = new List<List<int>>();
        List<List<bool>> availableSquares = new List<List<bool>>();
        List<int[,]> prizeSquares = new List<int[,]>();
        List<int> lineTypeChoices = new List<int>();
        List<int> diagonalChoices = new List<int>();
        List<int> horizontalChoices = new List<int>();
        List<int> verticalChoices = new List<int>();

       // Any other value leaves bingoCount at 0, giving a plain random card.
       switch (scriptedBonusResult)
        {
            case "SingleBingo":
                bingoCount = 1;
                break;
            case "DoubleBingo":
                bingoCount = 2;
                break;
            case "TripleBingo":
                bingoCount = 3;
                break;
            case "MegaBingo":
                bingoCount = 4;
                break;
        }

        // create the number lists per column and push them to list
        for (int i = 0; i < 5; i++)
        {
            List<int> columnNumbers = new List<int>();
            for (int j = 0; j < bingoSelectionBasket.BallList.Count; j++)
            {
                // Column i takes basket numbers in (15i, 15(i+1)]; numberless balls are skipped.
                if(!bingoSelectionBasket.BallList[j].Numberless && (bingoSelectionBasket.BallList[j].Number <= (15 * (i+1)) && bingoSelectionBasket.BallList[j].Number > (15 * i)))
                {
                    columnNumbers.Add(bingoSelectionBasket.BallList[j].Number);
                }
            }
            numbersByColumn.Add (columnNumbers);
        }

        // create the available list of squares for prize then push to list
        for (int i = 0; i < 5; i++)
        {
            List<bool> columnSquares= new List<bool>();
            for (int j = 0; j < 5; j++)
            {
                columnSquares.Add (true);
            }
            availableSquares.Add (columnSquares);
        }
        // free space has already been used, set to false
        availableSquares[2][2] = false;

        // line types: 0 diagonal, 1 horizontal, 2 vertical
        for (int i = 0; i < 3; i++)
        {
            lineTypeChoices.Add(i);
        }
        // diagonal directions
        for (int i = 0; i < 2; i++)
        {
            diagonalChoices.Add(i);
        }
        for (int i = 0; i < 5; i++)
        {
            horizontalChoices.Add(i);
        }
        // only columns with enough numbers can hold a vertical bingo
        for (int i = 0; i < 5; i++)
        {
            // A vertical line needs five distinct basket numbers in that column.
            if (numbersByColumn[i].Count >= 5)
            {
                verticalChoices.Add(i);
            }
        }
        if (verticalChoices.Count < 1)
            lineTypeChoices.Remove(2);

        // Each pass picks a distinct line; a type is dropped from lineTypeChoices once all its
        // lines are used.
        for (int i = 0; i < bingoCount; i++)
        {
            int[,] prizeLine = new int[5,5];
            //Randomize: row, col, diagonal
            int selectedInt = lineTypeChoices[UnityEngine.Random.Range(0,lineTypeChoices.Count)];

            switch(selectedInt)
            {
                case 0:
                    // check the available diagonals
                    int diagonalChoice = UnityEngine.Random.Range(0,diagonalChoices.Count);
                    int diagonal = diagonalChoices[diagonalChoice];
                    // Entries are {column, row}. diagonal 0 gives the down-right diagonal
                    // (0,0)..(4,4); diagonal 1 gives |k-4|, i.e. (4,0),(3,1),(2,2),(1,3),(0,4).
                    prizeLine = new int[,]
                    {
                        {Mathf.Abs(0-diagonal*4),0},  
                        {Mathf.Abs(1-diagonal*4),1}, 
                        {2,2}, 
                        {Mathf.Abs(3-diagonal*4),3} , 
                        {Mathf.Abs(4-diagonal*4),4} 
                    }; 

                    diagonalChoices.RemoveAt(diagonalChoice);
                    // Types are removed by value, since an earlier removal shifts the indices.
                    if(diagonalChoices.Count < 1)
                        lineTypeChoices.Remove(0);
                    Debug.LogError("SBS VB: Diagonal Bingo in direction " + diagonal + " on " + gameObject.transform.parent.name);
                break;
                case 1:
                    // check the available rows
                    int rowChoice = UnityEngine.Random.Range(0,horizontalChoices.Count);
                    int row = horizontalChoices[rowChoice];
                    prizeLine = new int[,]
                    {
                        {0,row},  
                        {1,row}, 
                        {2,row}, 
                        {3,row} , 
                        {4,row} 
                    }; 

                    horizontalChoices.RemoveAt(rowChoice);
                    if(horizontalChoices.Count < 1)
                        lineTypeChoices.Remove(1);
                    Debug.LogError("SBS VB: Horizontal Bingo in row " + (row + 1) + " on " + gameObject.transform.parent.name);
                break;
                case 2:
                    // check the available cols
                    int columnChoice = UnityEngine.Random.Range(0,verticalChoices.Count);
                    int column = verticalChoices[columnChoice];
                    prizeLine = new int[,]
                    {
                        {column,0},  
                        {column,1}, 
                        {column,2}, 
                        {column,3} , 
                        {column,4} 
                    }; 

                    verticalChoices.RemoveAt(columnChoice);
                    if(verticalChoices.Count < 1)
                        lineTypeChoices.Remove(2);
                    Debug.LogError("SBS VB: Vertical Bingo in col " + (column + 1) + " on " + gameObject.transform.parent.name);
                break;
            }

            //pass on result for reference for later for board game
            prizeSquares.Add (prizeLine);
        
        }   

        // create the board
        //generate the squares and set them to their columns
        BingoCardNumber[] objectsToHandle = new BingoCardNumber[rows*columns];
        {
            int counter = 0;
            for(int c = 0; c < columns; c++)
            {
                int rangeMin =  1 + (c*15);
                int rangeMax = rangeMin + 13;
                int[] randomNumbers = RandomSubsetOfRange(rangeMin, rangeMax, rows);
                
                //Set the prize squares as false if they are in this column
                for (int g = 0; g < 5; g++)
                {
                    // A square whose random number is already a basket number counts as done, so
                    // it is not overwritten.
                    for (int h = 0; h < numbersByColumn[c].Count; h++)
                    {
                        if (randomNumbers[g] == numbersByColumn[c][h])
                            availableSquares[c][g] = false;
                    }
                }
                // overwrite numbers on bingo squares
                for (int j = 0; j < bingoCount; j++)
                {
                    // iterate through prize squares to check for column
                    for (int k = 0; k < prizeSquares[j].GetUpperBound(0)+1; k++)
                    {
                        //if the square column match then check it's availablity, replace with the matching number
                        if (prizeSquares[j][k,0] == c && availableSquares[c][prizeSquares[j][k,1]])
                        {
                            int newNumber = 0;
                            bool foundSquare = false;
                            // check for a number that isn't on the card
                            while (!foundSquare)
                            {
                                // if there are no more squares return error
                                if (numbersByColumn[c].Count < 1)
                                {
                                    // potentially add failsafe, but shouldn't happen because bonus Results expect the board layout
                                    break;
                                }
                                // random number from the list minus from the list
                                int rand = UnityEngine.Random.Range(0,numbersByColumn[c].Count);
                                newNumber = numbersByColumn[c][rand];
                                numbersByColumn[c].RemoveAt(rand);
                                // move on to next number
                                // check for duplicates
                                for (int l = 0; l < randomNumbers.Length; l++)
                                {
                                    if (randomNumbers[l] == newNumber)
                                    {
                                        foundSquare = false;
                                        break;
                                    }
                                    else
                                        foundSquare = true;
                                }
                            }
                            // Out of numbers leaves the rest of this line unrigged.
                            if (foundSquare == false)
                                break;

                            // assign new number
                            randomNumbers[prizeSquares[j][k,1]] = newNumber;
                            // set false to prevent duplicate
                            availableSquares[prizeSquares[j][k,0]] [prizeSquares[j][k,1]] = false;
                        }
                    }
                }


                // iterate through board and create objects based on how many spaces give the number, in case of bingo numbers
                for(int r = 0; r < rows; r++)
                {
                    GameObject cell = cells[r,c];
                    cell.name = "Number_"+randomNumbers[r];
                    BingoCardNumber cardNumber = cell.GetComponent<BingoCardNumber>();
                    cardNumber.Number = randomNumbers[r];
                    cardNumber.centerNumber = false;
                    
                    objectsToHandle[counter] = cardNumber;
                    counter++;

                    // reset the center piece
                    if(c == 2 && r == 2)
                    {
                        cardNumber.centerNumber = true;
                        cardNumber.ChangeState(BINGO_BALL_SCORE_STATE.SELECTED);
                        cardNumber.Number = 0;
                        cardNumber.label.text = "";
                    }
                }
            }
        }

        if(bingoSelectionBasket.HidePrizeBalls)
        {  
            puzzlePieceCells.Clear();

            for(int i = 0; i < BingoProgressionManager.Instance.PuzzlePiecesPerCard; i++)
            {
                int rando = UnityEngine.Random.Range(0,objectsToHandle.Length );
                bool foundNewSquare = !(objectsToHandle[rando].centerNumber || objectsToHandle[rando].IsPuzzlePiece);
                
                if(foundNewSquare)
                {
                    objectsToHandle[rando].gameObject.SetActive(true);
                    
                    objectsToHandle[rando].IsPuzzlePiece = true;
                    puzzlePieceCells.Add(objectsToHandle[rando]);
                    objectsToHandle[rando].IsPrizePuzzlePiece = true;
                    
                }
                else
                    i--;
            }
        }
        if(gridHolderObject != null)
        {
            ((BingoCard)gridHolderObject).ReceiveNumberObjects(objectsToHandle);
        }
    }

    //Returns an array of length count
    private int[] RandomSubsetOfRange(int min, int max, int count)
    {
        int[] theReturn = new int[count];
        List<int> numberList = new List<int>();

        for(int i = 0; i <= max-min+1; i++)
        {
           numberList.Add(min + i);
        }

        for(int i = 0; i < count; i++)
        {
            int rngNum = UnityEngine.Random.Range(0, numberList.Count);

            theReturn[i] = numberList[rngNum];
            numberList.RemoveAt(rngNum);
        }

        return theReturn;
    }
    
    void OnDestroy()
    {
    }


    #region EventHandling Functions
        
    // Handles all events passing through for the Bingo Board to use
    public bool HandleEvent(IBingoEvent evt)
    {
        // Cards filled at instantiation ignore the event so they are not refilled.
        if(evt.GetType() == typeof(BingoPopulateCardEvent) && !populateOnInstantiation)
        {
            PopulateNumbersForCard();
        }

        return false;
    }

    // Destroys the event handler that is cleaning up listeners
    public bool CleanupListeners()
    {
        return true;
    }

    // Cleans up specified listeners, used to cleanup pooled cards without de-activating them
    public bool CleanupListeners(BingoEventManager instance)
    {
        if(instance != null)
        {
            instance.DetachListener(this, "BingoPopulateCardEvent");
        }
        return true;   
    }
    #endregion
}
