/*
 * User data: an id, Facebook and Apple fields, a settable picture texture, a string-keyed profile
 * dictionary and a ProfileUpdated event. EarliestCreationDate is a string.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Frame.Authentication {
	public interface IUser {
		event Action ProfileUpdated;
		string Id { get; set; }
		string FbFirstName { get; }
		string FbName { get; }
		string FbEmail { get; }
		string FbPictureUrl { get; }
		Texture Picture { get; set; }
		bool HasFacebook { get; }
		bool HasApple { get; }
		string AppleDisplayName { get; }
		string EarliestCreationDate { get; }
		Dictionary<string, object> Profile { get; set; }
	}
}
