/*
 * JSON models for jackpot search and status replies. A search result wraps a list of JackpotModel
 * entries with skip, limit, count and total numbers. A status holds a game's tiers, each with an
 * amount, start and current dates, and a winner record.
 */
using System;
using System.Collections.Generic;
using Seam.SDK.Utils.Json;

namespace Seam.SDK.jackpots.Model {
    [JsonSerialization]
    public class JackpotSearchResultModel {
        public JackpotSearchResultModel () {
		}

        /// <summary>
        /// The paging numbers are nullable doubles, so whole-number counts arrive as floating point
        /// and absent ones can be null.
        /// </summary>
        public double? skip { get; set; }
        public double? limit { get; set; }
        public double? count { get; set; }
        public double? total { get; set; }
        public List<JackpotModel> data { get; set; }
    }

    [JsonSerialization]
    public class JackpotSpinModel {
        public JackpotSpinModel () {
        }

        /// <summary>
        /// Date fields are non-nullable DateTime, so a missing date cannot show up as null.
        /// </summary>
        [JsonIsoDateTimeConverter]
        public DateTime startDate { get; set; }
        /// <summary>
        /// Free-form payload kept as raw key/value pairs.
        /// </summary>
        public Dictionary<string, object> data { get; set; }
    }

    [JsonSerialization]
    public class JackpotStatusItemModel {
        public JackpotStatusItemModel() {
        }

        public string tier { get; set; }
        public long? amount { get; set; }

        [JsonIsoDateTimeConverter]
        public DateTime startDate { get; set; }

        [JsonIsoDateTimeConverter]
        public DateTime currentDate { get; set; }

        public JackpotStatusWinnerModel winner { get; set; }
    }

    [JsonSerialization]
    public class JackpotStatusModel {
        public JackpotStatusModel() {
        }

        public string _id { get; set; }
        public string gameId { get; set; }
        public List<JackpotStatusItemModel> tiers { get; set; }
    }

    [JsonSerialization]
    public class JackpotStatusWinnerModel {
        public JackpotStatusWinnerModel() {
        }

        public string name { get; set; }
        public long? amountWon { get; set; }

        [JsonIsoDateTimeConverter]
        public DateTime winDate { get; set; }
    }
}
