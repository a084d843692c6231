/*
 * Static helpers used across the game. They cover Unity component lookups that can exclude the
 * calling object, string and file-name trimming, recursive file listing, mapping numbers to bingo
 * letters, number and jackpot formatting, and building config file names, paths and UI keys from
 * the device type. They also include grid index conversion, reshaping of nested integer lists,
 * coroutine-based movement along a path, and a Unix timestamp. Nothing here keeps state: every
 * method works only on its arguments, Unity globals or UIConfigConsts values.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System.IO; 

namespace com.norvedor.videobingo
{
    public class Utility
    {
        #region Generic Component Helper Functions

        //============================================================================================
        // GET COMPONENT
        //============================================================================================
        public static T[] GetComponents<T>(GameObject gameObject, bool includeInactive = false) where T : MonoBehaviour
        {
            // Forwards straight to Unity and returns every T on this GameObject only.
            return gameObject.GetComponents<T>();
        }

        //============================================================================================
        // GET COMPONENT
        //============================================================================================
        public static T GetComponent<T>(GameObject gameObject, bool includeInactive = false) where T : MonoBehaviour
        {
            // Forwards straight to Unity's single-component lookup on this GameObject.
            return gameObject.GetComponent<T>();
        }

        //============================================================================================
        // GET COMPONENT IN CHILDREN
        //============================================================================================
        public static T GetComponentInChildren<T>(GameObject gameObject, bool includeInactive = false) where T : MonoBehaviour
        {
            // Forwards straight to Unity. Unity's own lookup may return a T on the object itself
            // as well as on a child.
            return gameObject.GetComponentInChildren<T>();
        }

        //============================================================================================
        // GET COMPONENTS IN CHILDREN
        //============================================================================================
        public static T[] GetComponentsInChildren<T>(GameObject gameObject, bool includeInactive = false) where T : MonoBehaviour
        {
            // Unlike the plain wrappers above, this one passes includeInactive through. It then
            // drops matches on the object itself, so only descendants remain. For example, with T
            // on the root and on two children, the result holds just the two children's
            // components.
            T[] components = gameObject.GetComponentsInChildren<T>(includeInactive);

            List<T> list = new List<T>();

            foreach(var component in components)
            {
                // include the component if only its not in the gameObject that it belongs to
                if(component.gameObject.GetInstanceID() != gameObject.GetInstanceID())
                {
                    list.Add(component);
                }
            }

            return list.ToArray(); 
        }

        //============================================================================================
        // GET COMPONENT IN PARENT
        //============================================================================================
        public static T GetComponentInParent<T>(GameObject gameObject, bool includeInactive = false) where T : MonoBehaviour
        {
            // Forwards straight to Unity. Unity's own lookup may return a T on the object itself
            // as well as on a parent.
            return gameObject.GetComponentInParent<T>();
        }

        //============================================================================================
        // GET COMPONENTS IN PARENT
        //============================================================================================
        public static T[] GetComponentsInParent<T>(GameObject gameObject, bool includeInactive = false) where T : MonoBehaviour
        {
            // Same filtering as GetComponentsInChildren, applied upward: the object's own
            // components are removed and only ancestors' components are kept.
            T[] components = gameObject.GetComponentsInParent<T>(includeInactive);

            List<T> list = new List<T>();
            
            foreach(var component in components)
            {
                // include the component if only its not in the gameObject that it belongs to
                if(component.gameObject.GetInstanceID() != gameObject.GetInstanceID())
                {
                    list.Add(component);
                }
            }

            return list.ToArray();
        }

        //============================================================================================
        // GET COMPONENTS IN PARENT FROM ROOT
        //============================================================================================
        public static T[] GetComponentsInParentFromRoot<T>(GameObject gameObject, bool includeInactive = false, int count = 0) where T : MonoBehaviour
        {
            // Walks up one level per pass, and each pass collects every ancestor of the current
            // node. A component already collected in an earlier pass is skipped, so each one
            // appears only once.
            List<T> returnComponents = new List<T>();

            // The starting object's id is captured before gameObject is reassigned in the loop, so
            // every pass excludes the original object, not the current one.
            int goId = gameObject.GetInstanceID(); 

            // The loop ends when a node without a parent is reached. A root passed in directly
            // returns an empty array.
            while(gameObject.transform.parent != null)
            {
                T[] components = gameObject.GetComponentsInParent<T>(includeInactive);
                
                foreach(var component in components)
                {
                    // include the component if only its not in the gameObject that it belongs to
                    if(component.gameObject.GetInstanceID() != goId && !returnComponents.Contains(component))
                    {
                        returnComponents.Add(component);
                    }
                }

                // Moves one level up for the next pass.
                gameObject = gameObject.transform.parent.gameObject;
            }

            return returnComponents.ToArray(); 
        }

        #endregion

        /* returns the string and strip any trailing numbers*/
        public static string StripNumbers(string str)
        {
            //trying to grab the last number on the string  
            int i = str.LastIndexOf("_");

            // Strips the suffix only when it is all digits. "ball_12" becomes "ball", and "ball_x"
            // and "ball_" stay unchanged. A leading underscore gives i = 0 and fails the i > 0
            // test, so "_12" is returned as is.
            if (i > 0 && System.Text.RegularExpressions.Regex.IsMatch(str.Substring(i + 1, str.Length - i - 1), @"^\d+$"))
            {
                return str.Substring(0, i);
            }

            return str;
        }

        public static string StripFileExtension(string fileName)
        {            
            // Cuts at the last dot, so "a.b.png" becomes "a.b" and ".png" becomes an empty string.
            // A name without a dot is returned unchanged.
            int i = fileName.LastIndexOf(".");
            if (i < 0)
            {
                return fileName;
            }
            return fileName.Substring(0, i);
        }

        public static List<string> GetAllFileNames(int option, string inputPath, string ext)
        {
            //this will be the list that we are returning
            List<string> fileNamesList = new List<string>();
            //uses the choices as Option
            // 0:Full name, eg. "nameeee.png"
            // 1:Without the ext., eg. "nameeee"
            // 2:Full path name, eg. "folder//nameeee.png"

            //put the files of the input path at the 0 of the list
            fileNamesList.InsertRange(0, GetPathToAllFilesOfType(inputPath, ext));

            //get all the folders from this working dir
            string[] subDirs = System.IO.Directory.GetDirectories(inputPath);

            //loop all the subdir and create list of sub folders 
            List<string> subDir = new List<string>();
            // Each top-level subdirectory adds itself and all of its descendants, in depth-first
            // order.
            foreach (string dir in subDirs)
            {
                TraceChildDirectories(ref subDir, dir);
            }

            //to hold all the path strings
            string[] allSubDirs = subDir.ToArray();

            //loop all the sub dir to look for the file type and add it to the list
            for (int i = 0; i < allSubDirs.Length; ++i)
            {
                // Each directory's files are inserted at the front. The finished list therefore
                // runs from the last traced directory back to the input path, whose own files end
                // up last.
                fileNamesList.InsertRange(0, GetPathToAllFilesOfType(allSubDirs[i], ext));
            }

            //this is the final return list
            List<string> finalList = new List<string>();

            ///reset the pathnames
            foreach (string pathName in fileNamesList)
            {
                //first grab the last slash and begin of filename
                int subFrom;
                int length;
                string fileNameExt;
                string fileName;

                // Only '/' counts as a separator. With no '/', LastIndexOf returns -1, subFrom
                // becomes 0, and the whole path is kept.
                subFrom = pathName.LastIndexOf("/") + 1;
                length = pathName.Length - subFrom;
                fileNameExt = pathName.Substring(subFrom, length);

                // For "folder/name.png", fileNameExt is "name.png" and fileName is "name".
                subFrom = fileNameExt.LastIndexOf(".");
                fileName = fileNameExt.Substring(0, subFrom);
                subFrom = subFrom + 1;
                length = fileNameExt.Length - subFrom;

                // An option value other than 0, 1 or 2 adds nothing, so the returned list comes
                // back empty.
                if (option == 0)
                {
                    finalList.Add(fileNameExt);
                }
                else if (option == 1)
                {
                    finalList.Add(fileName);
                }
                else if (option == 2)
                {                   
                    finalList.Add(pathName);
                }
            }

            return finalList;
        }

        public static string GetFileNameFromPath(string path)
        {
            // For "a/b/name.png", subFrom is 4 and length is 8 - 4 = 4, giving "name". The path
            // must have a '.' after its last '/'; otherwise length is negative and Substring
            // throws.
            int subFrom = path.LastIndexOf("/") + 1;
            int length = path.LastIndexOf(".") - subFrom;

            return path.Substring(subFrom, length);
        }

        public static List<string> GetPathToAllFilesOfType(string path, string fileType)
        {
            List<string> filesToReturn = new List<string>();
            foreach (string f in Directory.GetFiles(path))
            {
                // Compares the text after the last dot with fileType, exactly and
                // case-sensitively. Pass "png", not ".png"; a file "b.PNG" does not match "png".
                if (f.Substring(f.LastIndexOf(".") + 1) == fileType)
                {
                    filesToReturn.Add(f);
                }
            }
            return filesToReturn;
        }

        public static void TraceChildDirectories(ref List<string> retList, string dir)
        {
            // Each directory is added before its children, so parents always come before their
            // subdirectories.
            retList.Add(dir);
            foreach (var subdir in Directory.GetDirectories(dir))
            {
                TraceChildDirectories(ref retList, subdir);
            }
        }

        public static ENUM_BINGO NumberToBingoLetter(int number)
        {
            // Standard 75-ball ranges: 1–15 is B, 16–30 I, 31–45 N, 46–60 G and 61–75 O. Anything
            // above 75 is DEFAULT. Zero and negative numbers also fall into B.
            if (number <= 15) return ENUM_BINGO.B;
            if (number <= 30) return ENUM_BINGO.I;
            if (number <= 45) return ENUM_BINGO.N;
            if (number <= 60) return ENUM_BINGO.G;
            if (number <= 75) return ENUM_BINGO.O;

            return ENUM_BINGO.DEFAULT;
        }
        
        public static BingoNumber NumberToBingoNumber(int number)
        {
            return new BingoNumber
            {
                letter = NumberToBingoLetter(number),
                number = number,
            };
        }

        public static string FormatNumber(ulong numberValue)
        {
            // "N0" with the invariant culture gives comma-grouped whole numbers. For example,
            // 1234567 becomes "1,234,567" on any device locale.
            return numberValue.ToString("N0", System.Globalization.CultureInfo.InvariantCulture);
        }

        public static string FormatJackpotForButton(long value)
        {
            // The digit count picks the scale and decimals. 1234 becomes "1.23K", 12340 "12.3K",
            // 123456 "123K" and 1234567 "1.23M"; billions follow the same pattern. Values with
            // fewer than 4 digits keep the plain ToString text, and more than 12 digits gives
            // "HUGE".
            string valueString = value.ToString();
            float floatValueThousand = value / 1000f;
            float floatValueMillion = value / 1000000f;
            float floatValueBillion = value / 1000000000f;
            switch (value.ToString().Length)
            {
                case 4:
                    valueString = string.Format("{0:0.00}",floatValueThousand) + "K";
                    break;
                case 5:
                    valueString = string.Format("{0:0.0}",floatValueThousand) + "K";
                    break;
                case 6:
                    valueString = string.Format("{0:0}",floatValueThousand) + "K";
                    break;
                case 7:
                    valueString = string.Format("{0:0.00}",floatValueMillion) + "M";
                    break;
                case 8:
                    valueString = string.Format("{0:0.0}",floatValueMillion) + "M";
                    break;
                case 9:
                    valueString = string.Format("{0:0}",floatValueMillion) + "M";
                    break;
                case 10:
                    valueString = string.Format("{0:0.00}",floatValueBillion) + "B";
                    break;
                case 11:
                    valueString = string.Format("{0:0.0}",floatValueBillion) + "B";
                    break;
                case 12:
                    valueString = string.Format("{0:0}",floatValueBillion) + "B";
                    break;
            }
            if (value.ToString().Length > 12)
            {
                valueString = "HUGE";
            }
            return valueString;
        }

        public static string GetSuffixForDeviceType(ConfigModel.ENUM_DEVICE_TYPE deviceType)
        {
            // Any device type other than Phone, Tablet or WEBGL logs an error and returns an empty
            // suffix.
            if (deviceType == ConfigModel.ENUM_DEVICE_TYPE.Phone)
            {
                return UIConfigConsts.KEY_PHONE;
            }
            if(deviceType == ConfigModel.ENUM_DEVICE_TYPE.Tablet)
            {
                return UIConfigConsts.KEY_TABLET;
            }
            if (deviceType == ConfigModel.ENUM_DEVICE_TYPE.WEBGL)
            {
                return UIConfigConsts.KEY_WEBGL;
            }
            
            Debug.LogError(" No Implementation For Device Type " + deviceType.ToString());
            return "";
        }

        public static List<List<int>> Transpose(List<List<int>> nestedList)
        {
            // The column count comes from the first row. The input must therefore be non-empty,
            // and every row at least that long. For example, [[1,2,3],[4,5,6]] becomes
            // [[1,4],[2,5],[3,6]].
            int row = nestedList.Count;
            int col = nestedList[0].Count;
            List<List<int>> mat = new List<List<int>>();
            for(int i=0; i<col; ++i)
            {
                mat.Add(new List<int>());
            }

            for(int i=0; i<row; ++i)
            {
                for(int j=0; j<col; ++j)
                {
                    mat[j].Add(nestedList[i][j]);
                }
            }

            return mat;
        }

        public static List<int> ToList(List<List<int>> nestedList)
        {
            List<int> list = new List<int>();
            
            foreach(List<int> row in nestedList)
            {
                // Appends each row in order, flattening row by row.
                list.InsertRange(list.Count, row);
            }

            return list;
        }

        public static List<List<T>> ToNestedList<T>(List<T> list, int row, int col)
        {
            // Consecutive items are packed into inner lists of row items each. For example, 1..5
            // with row 2 gives [[1,2],[3,4],[5]]. An empty input returns one empty inner list.
            int _rowIndex = 0;
            int _colIndex = 0;
            List<List<T>> nestedList = new List<List<T>>();
            nestedList.Add(new List<T>());

            foreach(T item in list)
            {
                // While the current inner list has fewer than row items, the item goes there.
                // Otherwise a new inner list is started with it.
                if(_rowIndex < row)
                {
                    nestedList[_colIndex].Add(item);
                }
                else
                {
                    _rowIndex = 0;
                    _colIndex += 1;
                    nestedList.Add(new List<T>());
                    nestedList[_colIndex].Add(item);
                }

                _rowIndex++;
            }

            return nestedList;
        }

        public static List<List<int>> StrToIntList(List<List<string>> data)
        {
            List<List<int>> intList = new List<List<int>>();

            foreach(List<string> row in data)
            {
                List<int> intRow = new List<int>();
                intList.Add(intRow);

                foreach(string item in row)
                {
                    // Null or empty cells become -1, so row lengths are kept. A non-numeric cell
                    // makes int.Parse throw.
                    if(!string.IsNullOrEmpty(item))
                    {
                        intRow.Add(int.Parse(item));
                    }
                    else
                    {
                        intRow.Add(-1);
                    }
                }
            }

            return intList;
        }

        public static string GetAppVersion()
        {
            throw new UnityException("[ Trying to load Local assets from outside Editor ]");
        }

        public static string GetPlatform(bool bundle = false)
        {
            // The bundle flag changes only the capitalisation of the platform name.
            return (bundle ? "Android" : "android");
        }

        public static int XIndexFromId(int id, int max = 5)
        {
            // With the default max of 5, id 7 gives x 1 and y 2, and IndexToId(1, 2) gives 7 back.
            // The three methods are inverses for non-negative ids.
            return Mathf.FloorToInt(id / (float)max);
        }

        public static int YIndexFromId(int id, int max = 5)
        {
            return id % max;
        }

        public static int IndexToId(int xIndex, int yIndex, int max = 5)
        {
            return xIndex * max + yIndex;
        }

        /// <summary>
        /// Starts one coroutine per path point. Point i (counting from 1) waits i / speed seconds
        /// and moves for 1 / speed seconds, so the moves run one after another. With 3 points at
        /// speed 2, moves start at 0.5, 1.0 and 1.5 seconds, and the return value is (3 + 1) / 2 =
        /// 2.
        /// </summary>
        public static float MoveThrough(string name, GameObject node, List<Vector3> path, float speed = 1f)
        {
            int i = 0;
            foreach(var dPos in path)
            {
                ++i;
                CoroutineManager.StartCoroutine(name, MoveTo(node, dPos, i / speed, 1/(speed)));
            }

            return (i+1) / speed;
        }

        static IEnumerator MoveTo(GameObject node, Vector3 dPos, float delay, float duration)
        {
            yield return new WaitForSeconds(delay);

            // The start position is read after the delay, so each move continues from wherever the
            // previous one left the node.
            Vector3 sPos = node.transform.localPosition;
            var elapsedTime = 0.0f;
            while (elapsedTime < duration)
            {
                // Lerps on localPosition, with progress going from 0 toward 1 as elapsedTime
                // approaches duration.
                node.transform.localPosition = Vector3.Lerp(sPos, dPos, (elapsedTime / (duration)));
                elapsedTime += Time.deltaTime;
                yield return null;
            }
        }

        public static IEnumerator ExecuteAfterDelay(float delay, Action callback)
        {
            // Must run as a coroutine. The callback fires once, after the delay.
            yield return new WaitForSeconds(delay);

            callback();
        }
 
        public static string GetManifestFilePath()
        {
            return Application.dataPath + UIConfigConsts.GAME_PATH  + "AssetManifestBundle.xml";
        }
        
        public static string GetConfigFileName(ConfigModel.ENUM_DEVICE_TYPE device, string cohort)
        {
            // Builds CONFIG_FILE_NAME, then "_" and the cohort, then the device suffix, with no
            // path or extension.
            return UIConfigConsts.CONFIG_FILE_NAME 
                + "_" + cohort 
                + GetSuffixForDeviceType(device);
        }

        public static string GetConfigFilePath(ConfigModel.ENUM_DEVICE_TYPE device, string cohort)
        {
            // Same name as GetConfigFileName, wrapped in dataPath plus the UI config folder and
            // the config file extension.
            return Application.dataPath + UIConfigConsts.UI_CONFIG_PATH 
                + UIConfigConsts.CONFIG_FILE_NAME 
                + "_" + cohort 
                + GetSuffixForDeviceType(device)
                + UIConfigConsts.CONFIG_FILE_EXT;
        }

        public static string GetConfigFilePath(ConfigModel.ENUM_DEVICE_TYPE device)
        {
            // Overload without a cohort: both the underscore and the cohort are left out.
            return Application.dataPath + UIConfigConsts.UI_CONFIG_PATH 
                + UIConfigConsts.CONFIG_FILE_NAME 
                + GetSuffixForDeviceType(device)
                + UIConfigConsts.CONFIG_FILE_EXT;
        }

        public static string GetKeyForWagerScreen(ConfigModel.ENUM_DEVICE_TYPE device)
        {
            string key = UIConfigConsts.TAG_WAGER_SCREEN;
            // These key builders take their suffix from UIConfigConsts.GetKeyFor, not
            // GetSuffixForDeviceType.
            string suffix = UIConfigConsts.GetKeyFor(device);
            return key + suffix;
        }

        public static string GetKeyForHUD(ConfigModel.ENUM_DEVICE_TYPE device)
        {
            string key = UIConfigConsts.TAG_COMMON_HUD;
            string suffix = UIConfigConsts.GetKeyFor(device);
            return key + suffix;
        }

        public static string GetKeyForMainGame(ConfigModel.ENUM_DEVICE_TYPE device)
        {
            string key = UIConfigConsts.TAG_MAIN_GAME;
            string suffix = UIConfigConsts.GetKeyFor(device);
            return key + suffix;
        }

        public static string GetKeyForMetaGame(ConfigModel.ENUM_DEVICE_TYPE device)
        {
            // Unlike the other key builders, the meta game key carries no device suffix.
            string key = UIConfigConsts.TAG_META_GAME;
            return key;
        }

        public static long TimeStamp()
        {
            // Whole seconds since the Unix epoch in UTC. The cast to long drops any fraction.
            return (long)(DateTime.UtcNow - new DateTime(1970, 1, 1)).TotalSeconds;
        }
    }
}
