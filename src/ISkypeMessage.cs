/*
 * Read-only view of one Skype message: text, time, sender, kind and validity.
 */
using System;

interface ISkypeMessage
{
	string Content{get;}
	DateTime Time{get;}
	string Id{get;}
	string UserName{get;}
	string DisplayName {get;}
	SkypeType SkypeType{get;}
	bool IsValid{get;}
	string WhyInvalid{get;}
	bool HasContent{get;}
}
