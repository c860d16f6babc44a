/*
 * Carries one file's details for the sync code: its name, version identifier, source file
 * identifier, last-modified time, size, description, primary file name, secondary-files folder
 * name and open state, plus two untyped slots, Source and Metadata. Every property stores and
 * returns its value unchanged, so any checking is left to the code that fills or reads an entry.
 * FileSyncProvider receives these entries when it downloads and uploads files and when it compares
 * a local entry with a remote one.
 */
#pragma warning disable
using System;
using System.Web;
using Newtonsoft.Json;


namespace App { 
internal sealed class FileEntry4
{
/// <summary>
/// FileSize is nullable, so null can mean the size is not known, which is different from a
/// zero-byte file. LastModified is a non-nullable DateTime, so an entry that was never set reads as
/// DateTime.MinValue. Metadata is an auto-property and has no named backing field here.
/// </summary>
private System.DateTime lastModified;private string fileName;private string versionIdentifier;private string sourceFileId;private object source;private string fileDescription;private string secondaryFilesFolderName;private string primaryFileName;private long? fileSize;private bool isFileOpen;public string FileName
{get{return fileName;}set{fileName = value;}}public string VersionIdentifier
{get{return versionIdentifier;}set{versionIdentifier = value;}}public string SourceFileId
{get{return sourceFileId;}set{sourceFileId = value;}}public System.DateTime LastModified
{get{return lastModified;}set{lastModified = value;}}public object Source
{get{return source;}set{source = value;}}public string FileDescription
{get{return fileDescription;}set{fileDescription = value;}}public string SecondaryFilesFolderName
{get{return secondaryFilesFolderName;}set{secondaryFilesFolderName = value;}}public string PrimaryFileName
{get{return primaryFileName;}set{primaryFileName = value;}}public long? FileSize
{get{return fileSize;}set{fileSize = value;}}public bool IsFileOpen
{get{return isFileOpen;}set{isFileOpen = value;}}public object Metadata
{get;set;}public FileEntry4
()
{
}}}
#pragma warning restore
