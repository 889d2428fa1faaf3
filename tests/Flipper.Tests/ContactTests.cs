/*
 * Exercises contact knowledge and unlocked media through the script commands, then reads the game
 * state and the scene's widgets, sometimes after a quit and rebuild that saves and reloads the
 * state. The knowledge checks follow each flag change with no frame in between, so they rely on
 * the open views updating at once.
 */
using UnityEngine;
using Xunit;

public class ContactTests : GameTest
{
	[Fact]
	public void UnlockedMediaIsKeptOnceAndUnreadPhotosBadgeTheMainMenuAcrossARestart()
	{
		Assert.False(scene.mainMenu.attachmentBadge.activeSelf);
		StaticScriptCommands.UnlockPhoto("selfie");
		// Unlocking the same photo twice must leave one entry, as the single-element array below
		// checks.
		StaticScriptCommands.UnlockPhoto("selfie");
		StaticScriptCommands.UnlockVideo("clip");
		StaticScriptCommands.UnlockSound("voicemail");
		Assert.Equal(new[] { "selfie" }, game.gameState.photoKnowledgeID);
		Assert.Equal(new[] { "clip" }, game.gameState.videoKnowledgeID);
		Assert.Equal(new[] { "voicemail" }, game.gameState.audioKnowledgeID);
		Assert.True(scene.mainMenu.attachmentBadge.activeSelf);

		// Quitting saves the state, so the badge seen after the rebuild comes from the saved
		// unread flag, not from the unlock calls above.
		Application.Quit();
		scene = FlipperScene.Build();
		Frames(1);
		Assert.True(scene.mainMenu.attachmentBadge.activeSelf);
		// Visiting the attachments screen marks the media read, which clears both the badge and
		// the saved flag.
		game.TransitionToAttachmentsScreen();
		Assert.False(scene.mainMenu.attachmentBadge.activeSelf);
		Assert.False(game.gameState.unreadAttachments);
	}

	[Fact]
	public void KnowledgeRevealsTheOpenContactInItsViewAndTheChatHeader()
	{
		scene.chatView.OpenThread("Darlene");
		Assert.Equal("(212) 555-0142", scene.chatView.headerText.text);

		StaticScriptCommands.SetCharacterKnowledge("Darlene", ContactFlagType.Name, true);
		Assert.Equal("Darlene", scene.chatView.headerText.text);
		Assert.Equal("Darlene", scene.contactInfo.nameText.text);
		Assert.Equal("???", scene.contactInfo.address.text);

		StaticScriptCommands.SetCharacterKnowledge("Darlene", ContactFlagType.All, true);
		Assert.Equal("12 Example Street", scene.contactInfo.address.text);
		Assert.Equal("Example Company", scene.contactInfo.company.text);
		Assert.Equal("Engineer", scene.contactInfo.job.text);

		// Taking the name away again reverts both views: the panel to its unknown-caller text and
		// the header to the bare number.
		StaticScriptCommands.SetCharacterKnowledge("Darlene", ContactFlagType.Name, false);
		Assert.Equal("Unknown Caller", scene.contactInfo.nameText.text);
		Assert.Equal("(212) 555-0142", scene.chatView.headerText.text);

		// Another contact's knowledge leaves the open contact's view alone.
		StaticScriptCommands.SetCharacterKnowledge("Jerry", ContactFlagType.All, true);
		Assert.Equal("Unknown Caller", scene.contactInfo.nameText.text);
	}

	[Fact]
	public void ImagesFallBackToThePartyImageAndUnlistedNamesShowQuestionMarks()
	{
		// Each chained assignment stores the new sprite on the database entry and keeps it locally
		// for the identity checks below.
		Sprite party = ContactDatabase.main.GetEntryByName("Party").image = new Sprite();
		Sprite darlene = ContactDatabase.main.GetEntryByName("Darlene").image = new Sprite();
		ContactDatabase.main.GetEntryByName("Jerry").image = null;
		ContactKnowledgeManager knowledge = game.contactKnowledge;
		// Without the image flag a contact's own sprite is not used and the group image is
		// returned instead.
		Assert.Same(party, knowledge.CheckForImage("Darlene"));

		StaticScriptCommands.SetCharacterKnowledge("Darlene", ContactFlagType.Image, true);
		StaticScriptCommands.SetCharacterKnowledge("Jerry", ContactFlagType.Image, true);
		Assert.Same(darlene, knowledge.CheckForImage("Darlene"));
		// This contact has the image flag but a null sprite, so it still falls back to the group
		// image.
		Assert.Same(party, knowledge.CheckForImage("Jerry"));
		Assert.Same(party, knowledge.CheckForImage("Stranger"));
		Assert.Equal("???", knowledge.CheckForName("Stranger"));

		// The group thread is shown by name although nobody unlocked it.
		knowledge.UpdateContactInfo("Party");
		Assert.Equal("Group Chat", scene.contactInfo.nameText.text);
	}
}
