<?xml version="1.0" encoding="UTF-8"?>
<!-- Wstępne przekształcenie eksportu JPK (płaski XML z pliku .JPK): nagłówek, podmiot i wiersze
     jako bezpośrednie elementy korzenia. Wspólne dla wszystkich typów i wersji JPK. -->
<xsl:stylesheet version="1.0" xmlns:xsl="http://www.w3.org/1999/XSL/Transform">
  <xsl:output method="xml" encoding="UTF-8" indent="yes"/>

  <xsl:template match="/JPK">
    <JPK>
      <Naglowek>
        <KodFormularza><xsl:value-of select="concat('JPK_', JPKTyp)"/></KodFormularza>
        <WariantFormularza><xsl:value-of select="JPKWer"/></WariantFormularza>
        <CelZlozenia>
          <xsl:choose>
            <xsl:when test="Cel = 'K'">2</xsl:when>
            <xsl:otherwise>1</xsl:otherwise>
          </xsl:choose>
        </CelZlozenia>
        <DataOd><xsl:value-of select="JPKOd"/></DataOd>
        <DataDo><xsl:value-of select="JPKDo"/></DataDo>
        <DomyslnyKodWaluty><xsl:value-of select="JPKWaluta"/></DomyslnyKodWaluty>
      </Naglowek>
      <xsl:copy-of select="Podmiot1"/>
      <xsl:copy-of select="*[* and local-name() != 'Podmiot1']"/>
    </JPK>
  </xsl:template>
</xsl:stylesheet>
